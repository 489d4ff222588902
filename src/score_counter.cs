/*
 * Holds two public integer fields and has no behaviour of its own.
 */
using UnityEngine;

public class score_counter : MonoBehaviour
{
	public int tim1;
	public int current_score;
}
