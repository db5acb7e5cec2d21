/*
 * Keeps the last level number in a static field, starting at zero.
 */
using UnityEngine;

public class Messenger : MonoBehaviour {
	public static int	lastLevel	= 0;
}
