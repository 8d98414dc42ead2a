/*
 * Slides its object left at 11 units per second and destroys it once its x drops below -18.
 */
using UnityEngine;

public class MoveLeft : MonoBehaviour
{
    private float speed = 11.0f;
    private float leftBound = -18;
    void Start()
    {
    
    }

    void Update()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
        if (transform.position.x < leftBound )
        {
            Destroy(gameObject);
        }
    }
}
