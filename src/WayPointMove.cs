/*
 * Walks its object through WayPoints in order at Speed units per scaled second; after the last one
 * it clears the Animator's Walk flag and disables itself.
 */
using UnityEngine;

public class WayPointMove : MonoBehaviour
{
    public Transform[] WayPoints;
    public float Speed;
    int current;
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, WayPoints[current].position, Speed * Time.deltaTime);
        if (transform.position == WayPoints[current].position)
        {
            current++;
            if (current == WayPoints.Length)
            {
                GetComponent<Animator>().SetBool("Walk", false);
                enabled = false;
            }
        }
    }
}
