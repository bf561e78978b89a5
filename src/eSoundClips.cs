/*
 * Enumerates 25 sound clip names, valued 0 through 24 in declared order.
 */
using UnityEngine;
public enum eSoundClips{
	burbuja1,
	burbuja2,
	burbuja3,
	burbujasTrepando,
	monedas,
	aguaA,
	aguaB,
	aguaC,
	aguaD,
	munchA,
	munchC,
	munchD,
	munchF,
	perlas,
	regadera,
	tapburbuja,
	axolote1,
	axolote2,
	popDO,	
	popDo2,
	popLA,
	popMI,
	popRE,
	popSOL,
    /// <summary>
    /// Last member, value 24.
    /// </summary>
    newItem 
}
