/*
 * Moves the object between random points. OnEnable jumps to a random PosStart and picks a PosFly
 * target. Update moves toward the target at speed units per second and eases the rotation toward a
 * tilt of plus or minus 10 degrees.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour
{
    public Transform[] PosStart, PosFly;
    int indexStart, indexFly;
    float angle;
    float speed = 2;
    private void OnEnable()
    {
        indexStart = Random.Range(0, 1000) % PosStart.Length;
        gameObject.transform.position = PosStart[indexStart].position;
        indexFly = Random.Range(0, 1000) % PosFly.Length;
    }

    private void Update()
    {
        // MoveTowards lands exactly on the target once it is within one step, so the equality
        // check below does become true.
        gameObject.transform.position = Vector3.MoveTowards(transform.position, PosFly[indexFly].position, Time.deltaTime * speed);
        gameObject.transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, angle), Time.deltaTime);
        if (transform.position == PosFly[indexFly].position)
        {
            indexFly = Random.Range(0, 1000) % PosFly.Length;
            // The int overload of Random.Range excludes its maximum, so speed becomes 1 or 2.
            speed = Random.Range(1, 3);
            // The tilt leans toward the new target's side; if the x values are equal, the previous
            // angle is kept.
            if (transform.position.x < PosFly[indexFly].position.x)
            {
                angle = 10;
            }
            else if (transform.position.x > PosFly[indexFly].position.x)
            {
                angle = -10;
            }
        }
    }
}
