/*
 * Scores when the tracked ball enters the trigger while moving down and is still below the trigger
 * 0.15 s later. The waiting flag ignores further entries until that check has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasketGoalCollider : MonoBehaviour
{
    public Ball ball;
    bool waiting;

    void OnTriggerEnter2D(Collider2D other)
    {
        // Checking for negative y velocity means a ball rising up through the basket starts no
        // check.
        if (other.gameObject == ball.gameObject && !waiting && other.attachedRigidbody.velocity.y < 0)
        {
            waiting = true;
            StartCoroutine(GoalTimer());
        }
    }

    IEnumerator GoalTimer()
    {
        yield return new WaitForSeconds(0.15f);
        waiting = false;
        if (ball.transform.position.y < transform.position.y)
        {
            GetComponent<Goal>().Score();
            ball.OnGoal.Raise();
        }
    }
}
