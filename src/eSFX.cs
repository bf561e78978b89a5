/*
 * Declares two sound effect names; internal, so visible only within its assembly.
 */
using UnityEngine;
using UnityEngine.Audio;
internal enum eSFX {
    bubbles,
    coins
}
