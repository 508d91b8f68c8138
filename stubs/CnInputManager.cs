// Stands in for the CN Controls on-screen joystick: hands the axes on to the engine's input.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
    }
}
