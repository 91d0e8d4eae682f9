/*
 * Animates one crowd member. It dances from Start, and WalkToTarget switches it to walking along a
 * chain of points. Update steers toward the current point and moves on once it is within 0.3 units
 * horizontally. The leg to the last point uses the uphill animation and climbs, and passing the
 * last point hides the object.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour
{
    public string[] danceArray;
    public Transform[] walkPoints;
    public int nowPoint = 0;
    public bool walkToTarget = false;
	// Use this for initialization
	void Start ()
	{
        PlayDance();
	}

    private void PlayDance()
    {
        // A random start between 0 and 0.9 of the clip keeps several dancers from moving in step.
        GetComponent<Animator>().Play("dance", -1, Random.Range(0f, 0.9f));
    }

    public void WalkToTarget(Transform[] points)
    {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk",0.1f);
        // On the positive local x side of the last point, the walk starts at the second-to-last
        // point, which needs at least two points. Otherwise the person is placed at the first
        // point's x and z and dropped onto whatever a downward ray hits.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0)
        {
            nowPoint = walkPoints.Length - 2;
        }
        else
        {
            transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.up, out hit))
            {
                transform.position = hit.point;
            }
        }

    }

    void SetSpeed()
    {
        GetComponent<Animator>().speed = 1;
    }

    void Update()
    {
        if (walkToTarget)
        {
            // Facing the target only to read its yaw, then restoring the rotation, turns the
            // person horizontally at up to 300 degrees per second with no pitch or roll.
            Quaternion nowRot = transform.rotation;
            transform.forward = walkPoints[nowPoint].position-transform.position;
            Vector3 nowEulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = nowRot;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(nowEulerAngles), 300 * Time.deltaTime);
            transform.Translate(0, 0, 1 * Time.deltaTime);
            if (nowPoint == walkPoints.Length - 1)
            {
                // On the final leg the person also rises 0.5 units per second, along with the
                // forward speed of 1.
                transform.Translate(0, 0.5f * Time.deltaTime, 0);
            }

            // Arrival is tested on x and z only, so height differences don't prevent reaching a
            // point.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f)
            {
                nowPoint++;
                if (nowPoint == walkPoints.Length - 1)
                {
                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }
                if (nowPoint == walkPoints.Length)
                {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }
               
            }
        }
    }
}
