using UnityEngine;
using UnityEngine.UI;

public class PlayerIndicator : MonoBehaviour {
    public GameController gc;

    public GameObject go;
    public Transform tr;
    public PlayfieldObject playfieldObject;
    public Agent agent;
    public CanvasGroup canvasGroup;
    public Canvas canvas;
    public Transform dTr;

    public bool isActive;

    public float curPosY;  //current position
    public float curScale;

    public RectTransform rectTransform;
    public float activeTime;
    public float defaultActiveTime;
    public Text myText;
    /// <summary>
    /// Starting blend factor for Update's Vector3.Lerp. Start resets lerpAmount to this value, and
    /// lerpAmount then grows each frame.
    /// </summary>
    public float standardLerp;
    public float lerpAmount;
    private float myWidth;
    private float myHeight;
    private float cameraRight;
    private float cameraLeft;
    private float cameraUp;
    private float cameraDown;

    void Awake() {
        go = this.gameObject;
    }

    // Use this for initialization
    void Start () {
        gc = GameController.gameController;
        tr = this.transform;
        canvasGroup = GetComponent<CanvasGroup>();
        canvas = GetComponent<Canvas>();
        rectTransform = GetComponent<RectTransform>();
        // Expects a child object named "Text" with a Text component. Without it this line throws
        // and the rest of Start does not run.
        myText = tr.FindChild("Text").GetComponent<Text>();
        defaultActiveTime = 5f;
        curScale = 0.72f;
        tr.localScale = Vector3.one;

        standardLerp = 0.02f;
        lerpAmount = standardLerp;

        // Overriding sorting lets this canvas use its own sortingOrder instead of the parent's, so
        // the indicator draws at order 3.
        canvas.overrideSorting = true;
        canvas.sortingOrder = 3;
    }
	
	// Update is called once per frame
	void Update () {
        if (gc.coopMode == true && !gc.splitScreen)
        {
            // Moves a fraction lerpAmount of the way toward a point 0.64 above the agent at z -9,
            // so the indicator trails the agent instead of snapping to it.
            tr.position = Vector3.Lerp(tr.position, new Vector3(agent.tr.position.x, agent.tr.position.y + 0.64f, -9), lerpAmount);

            // orthographicSize is half the view height. For example, size 5 and aspect 1.6 give a
            // height of 10 and a width of 16.
            myHeight = 2f * agent.agentCamera.originalCamera.orthographicSize;
            myWidth = myHeight * agent.agentCamera.originalCamera.aspect;
            // The bounds are the view edges inset by 2.5. With the camera at x 0 and a width of
            // 16, cameraRight is 8 - 2.5 = 5.5.
            cameraRight = agent.agentCamera.originalCamera.transform.position.x + (myWidth / 2f) - 2.5f; 
            cameraLeft = agent.agentCamera.originalCamera.transform.position.x - (myWidth / 2f) + 2.5f;
            cameraUp = agent.agentCamera.originalCamera.transform.position.y + (myHeight / 2f) - 2.5f;
            cameraDown = agent.agentCamera.originalCamera.transform.position.y - (myHeight / 2f) + 2.5f;

            // A horizontal clamp also lowers y by 0.48 on every frame that it applies.
            if (agent.playerIndicator.tr.position.x > cameraRight)
            {
                agent.playerIndicator.tr.position = new Vector3(cameraRight, agent.playerIndicator.tr.position.y - 0.48f, -9);
            }
            else if (agent.playerIndicator.tr.position.x < cameraLeft)
            {
                agent.playerIndicator.tr.position = new Vector3(cameraLeft, agent.playerIndicator.tr.position.y - 0.48f, -9);
            }

            // The upper limit works out to cameraUp + 1.44.
            if (agent.playerIndicator.tr.position.y > (cameraUp - 0.48f + (1.92f / 1f)))
            {
                agent.playerIndicator.tr.position = new Vector3(agent.playerIndicator.tr.position.x, cameraUp - 0.48f + (1.92f / 1f), -9);
            }
            else if (agent.playerIndicator.tr.position.y < cameraDown - 0.48f)
            {
                agent.playerIndicator.tr.position = new Vector3(agent.playerIndicator.tr.position.x, cameraDown - 0.48f, -9);
            }

            //lerp this faster over time
            if (lerpAmount < 1f)
            {
                // Starting from 0.02, lerpAmount reaches about 1 after roughly 98 frames. From
                // then on Lerp returns the target and the indicator follows without lag.
                lerpAmount += 0.01f;
            }
        }
        else
        {
            // Outside co-op or in split screen the indicator snaps directly to the agent, with no
            // lerp and no clamping.
            tr.position = new Vector3(agent.tr.position.x, agent.tr.position.y + 0.64f, -9);
        }
	}
}
