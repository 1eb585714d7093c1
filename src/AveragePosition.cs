/*
 * Places this object at the mean position of a list of transforms, then pulls it back along -Z by
 * the largest gap between neighbouring list entries, including the gap from last to first. At
 * Start it appends the Toaster.Currents transforms to any set in the inspector. Both steps repeat
 * every Update, so the point backs away as the group spreads.
 */
using System.Collections.Generic;
using UnityEngine;
public class AveragePosition : MonoBehaviour
{
    public List<Transform> transforms;
    Vector3 total;

    private void Start()
    {
        AddToasterTransform();
    }
    void AddToasterTransform()
    {
        for (int i = 0; i < Toaster.Currents.Count; i++)
        {
            transforms.Add(Toaster.Currents[i].transform);
        }
    }
    void Update()
    {
        AveragePos();
        // The offset is applied right after AveragePos overwrites the position, so it does not
        // build up across frames. For example, two transforms 6 units apart give a z offset of -6.
        transform.position += Vector3.forward * -HigherDistance();
    }

    void AveragePos()
    {
        total = Vector3.zero;
        for (int i = transforms.Count - 1; i >= 0; i--)
        {
            total += transforms[i].position;
        }
        // With an empty list this divides by zero and yields a NaN position.
        transform.position = total / transforms.Count;
    }

    float currDistance = 0;
    float higherDistance = 0;
    public float HigherDistance()
    {
        currDistance = 0;
        higherDistance = 0;

        for (int i = 0; i < transforms.Count; i++)
        {
            if (i != transforms.Count - 1)
            currDistance = Vector3.Distance(transforms[i].position, transforms[i + 1].position);
            else currDistance = Vector3.Distance(transforms[i].position, transforms[0].position);

            if (currDistance > higherDistance)
                higherDistance = currDistance;
        }

        return higherDistance;
    }

    /// <summary>
    /// Runs the same ring scan as HigherDistance but only leaves the result in the higherDistance
    /// field.
    /// </summary>
    public void Calculate()
    {
        currDistance = 0;
        higherDistance = 0;

        for (int i = 0; i < transforms.Count; i++)
        {
            if (i != transforms.Count - 1)
            currDistance = Vector3.Distance(transforms[i].position, transforms[i + 1].position);
            else currDistance = Vector3.Distance(transforms[i].position, transforms[0].position);

            if (currDistance > higherDistance)
                higherDistance = currDistance;
        }

    }
}
