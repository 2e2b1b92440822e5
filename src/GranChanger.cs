/*
 * Holds one static flag that is shared by every script, not kept per object.
 */
using UnityEngine;

public class GranChanger : MonoBehaviour
{
	public static bool granabke;
}
