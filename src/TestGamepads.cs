/*
 * Clears all cInput bindings and binds the name SelectLeft to the Xbox right trigger. Five seconds
 * later it clears and sets the same binding again. Update logs a message on each frame the button
 * goes down.
 */
using System.Collections;
using UnityEngine;

public class TestGamepads : MonoBehaviour
{
    private void Start()
    {
        cInput.Clear ();
        cInput.SetKey("SelectLeft", Keys.Xbox1TriggerRight);

        StartCoroutine(testy());
    }

    private IEnumerator testy()
    {
        yield return new WaitForSeconds(5);
        cInput.Clear ();
        cInput.SetKey("SelectLeft", Keys.Xbox1TriggerRight);
    }

    private void Update()
    {
        if (cInput.GetButtonDown("SelectLeft"))
        {
            Debug.Log("HERE");
        }
    }
}
