/*
 * Each frame moves its object toward Seat at Speed per scaled second; on arrival it swaps the
 * Animator's Walk flag for Sit and disables itself.
 */
using UnityEngine;

public class WalkAndSit : MonoBehaviour
{
    public Transform Seat;
    public float Speed;
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, Seat.position, Speed * Time.deltaTime);
        if (transform.position == Seat.position)
        {
            GetComponent<Animator>().SetBool("Walk", false);
            GetComponent<Animator>().SetBool("Sit", true);
            enabled = false;
        }
    }
}
