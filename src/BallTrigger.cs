/*
 * When a collider tagged Destroyable that has a Rigidbody enters this trigger, it is handed to
 * physics and counted as destroyed.
 */
using UnityEngine;

public class BallTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<Rigidbody>() != null && col.CompareTag("Destroyable"))
        {
            col.GetComponent<Rigidbody>().isKinematic = false;
            TrainGame.Instance.countDestroyedParts++;
        }
    }
}
