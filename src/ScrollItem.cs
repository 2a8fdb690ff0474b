/*
 * Component whose only content is one public integer, ItemData.
 */
using UnityEngine;

public class ScrollItem : MonoBehaviour {
	public int ItemData;
}
