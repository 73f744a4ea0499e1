// Stand-in for MapMarker, a bought map marker.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
	public Sprite markerSprite;
}
