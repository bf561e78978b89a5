// The GAME scene (build index 1) as code: its managers, the pet, the world and the UI.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void BuildGame()
        {
            var cam = Add<Camera>("Main Camera");
            cam.tag = "MainCamera";
            cam.orthographic = true;
            cam.orthographicSize = 10f;
            cam.transform.position = new Vector3(0, 0, -10);
        }
    }
}
