/*
 * Drifts its object upward at 0.25 units per second, independent of frame rate.
 */
using UnityEngine;

public class MoveUp : MonoBehaviour
{

    private float speed = 0.25f;
    private void Update()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }
}
