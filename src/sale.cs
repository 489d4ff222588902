/*
 * Returns the current UTC time as whole seconds since the Unix epoch.
 */
using UnityEngine;

public class sale : MonoBehaviour
{
	public static int GetUnixTime()
	{
		return (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
	}
}
