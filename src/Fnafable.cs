/*
 * Holds one static flag that is shared by every script, not kept per object.
 */
using UnityEngine;

public class Fnafable : MonoBehaviour
{
	public static bool fnafabke;
}
