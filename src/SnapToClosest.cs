/*
 * Each frame, moves the object onto whichever point lies nearest the position it had at Start.
 */
using UnityEngine;
public class SnapToClosest : MonoBehaviour
{
    public Transform[] points;
    private Vector3 startPoint;
    private void Start()
    {
        startPoint = this.transform.position;
    }

    private void Update()
    {
        int closestIndex = 0;
        float closestDistance = float.MaxValue;
        for (int i = 0; i < this.points.Length; i++)
        {
            float distance = UnityEngine.Vector3.Distance(startPoint, points[i].position);
            // The first point is always taken as the starting best, and the strict `<` keeps the
            // earlier point on ties. `points` must not be empty, since index 0 is read below.
            if (distance < closestDistance || i == 0)
            {
                closestIndex = i;
                closestDistance = distance;
            }
        }

        this.transform.position = this.points[closestIndex].position;
    }
}
