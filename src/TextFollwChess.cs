/*
 * Each frame, moves this object to its parent's viewport-space position.
 */
using UnityEngine;

public class TextFollwChess : MonoBehaviour {
	private void LateUpdate()
	{
        transform.position = Camera.main.WorldToViewportPoint(transform.parent.position);
    }
}
