/*
 * On start, selects the Button on this object and logs its highlighted sprite.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
    private void Start()
    {
        GetComponent<UnityEngine.UI.Button>().Select();
        Debug.Log(GetComponent<UnityEngine.UI.Button>().spriteState.highlightedSprite);
    }

    private void Update()
    {

    }
}
