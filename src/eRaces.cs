/*
 * Declares ten race names, valued 0 (Simple) through 9 (Zappy).
 */
using UnityEngine;

public enum eRaces{
    Simple,
    Clown,
    Draco,
    Dessert,
    Fruit,
    Gem,
    Lagoon,
    Marine,
    Plant,
    Zappy
}
