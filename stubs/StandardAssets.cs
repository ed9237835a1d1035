// Stand-in for Unity's Standard Assets: the cross-platform input reads the engine stand-in's Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis (string name) => Input.GetAxis (name);
		public static bool GetButtonDown (string name) => Input.GetButtonDown (name);
	}
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public string playerID;
	}
}
