/*
 * Declares three enums: sticker kinds, particle targets and a two-valued pet state.
 */
using UnityEngine;

//Sticker Genration
public enum eSticker{
	Experience,
	Coin,
	Map
}

public enum eParticleTarget{
    expBar,
    exp2,
    exp3,
    coins,
    explore
}
//Axolotl state
public enum ePetState{
    happy,
    sad
}
