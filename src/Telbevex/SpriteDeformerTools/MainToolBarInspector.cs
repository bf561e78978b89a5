/*
 * Lists four toolbar modes; STANDART is 0 and so the default value.
 */
using UnityEngine;
using UnityEditor;

namespace Telbevex.SpriteDeformerTools {
	public enum MainToolBarInspector {
		STANDART,
		EDIT_VERTICS,
		EDIT_BOUNDS,
		EDIT_COLOR
	}
		
}
