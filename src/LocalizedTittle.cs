/*
 * Declares an empty component that holds no data and does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedTittle : MonoBehaviour {

}
