/*
 * A gate the AI toasters pass through. Each trigger exit by a ToasterRandomIA or ToasterSecurityIA
 * counts one passage, and a random AI leaving gets isTrigger false. The third passage turns col2d
 * off until the next enable.
 */
using UnityEngine;

public class EnableColliderIA : MonoBehaviour {

    private int passage;

    public Collider2D col2d;

    private void OnEnable()
    {
        passage = 0;
        col2d.enabled = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.GetComponent<ToasterRandomIA>() == null && other.GetComponent<ToasterSecurityIA>() == null)
        {
            return;
        }

        if (other.GetComponent<ToasterRandomIA>() != null)
        {
            other.GetComponent<ToasterRandomIA>().isTrigger = false;
        }

        passage++;

        if(passage == 3)
        {
            col2d.enabled = false;
        }
    }
}
