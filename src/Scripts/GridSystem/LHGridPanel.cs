/*
 * Holds two integer coordinates on a component, which Scenes attaches to the GridPanel prefab.
 */
using UnityEngine;

public class LHGridPanel : MonoBehaviour
{
	public int x;
	public int y;
}
