/*
 * Sets up a progress-bar overlay for an agent. Awake caches the game object. Start then finds the
 * static bar, dynamic bar, edge panel and text label under the first child. It also sets default
 * timing and scale values, recolours the bar when the agent is player two, and gives the canvas
 * its own sorting order.
 */
using UnityEngine;
using UnityEngine.UI;

public class OperatingBar : MonoBehaviour {

    public GameController gc;

    public GameObject go;
    public Transform tr;
    public Transform tr2;

    public PlayfieldObject playfieldObject;
    public Agent agent;

    public CanvasGroup canvasGroup;
    public Canvas canvas;

    public GameObject operatingBarDynamic;
    public GameObject operatingBarStatic;

    public Image operatingBarStaticImage;
    public Image operatingBarDynamicImage;
    public Image panelEdgesImage;

    public Transform dTr;
    public bool isActive;

    public float curPosY;

    public float curScale;

    public RectTransform rectTransform;
    public float activeTime;
    public float defaultActiveTime;

    public Text myText;

    void Awake()
    {
        go = gameObject;
    }

    // Use this for initialization
    void Start () {

        gc = GameController.gameController;

        tr = transform;
        // All the FindChild lookups below search this first child, so the bar's parts must sit
        // directly under it with these exact names.
        tr2 = transform.GetChild(0).transform;

        operatingBarStatic = tr2.FindChild("OperatingBarStatic").gameObject;
        operatingBarDynamic = tr2.FindChild("OperatingBarDynamic").gameObject;

        dTr = operatingBarDynamic.transform;

        canvasGroup = GetComponent<CanvasGroup>();
        canvas = GetComponent<Canvas>();

        rectTransform = GetComponent<RectTransform>();

        myText = tr2.FindChild("Text").GetComponent<Text>();

        // Only the default is set here; activeTime keeps its inspector or serialized value.
        defaultActiveTime = 5f;

        // curScale is stored apart from the transform, which is reset to unit scale on the next
        // line.
        curScale = 0.72f;

        tr2.localScale = Vector3.one;

        operatingBarStaticImage = tr2.FindChild("OperatingBarStatic").GetComponent<Image>();
        operatingBarDynamicImage = tr2.FindChild("OperatingBarDynamic").GetComponent<Image>();
        panelEdgesImage = tr2.FindChild("PanelEdges").GetComponent<Image>();


        // Set Colors based on character
        if (agent.isPlayer == 2)
        {
            operatingBarStaticImage.color = new Color32(0, 84, 77, 128);
            operatingBarDynamicImage.color = new Color32(50, 206, 0, 128);
            panelEdgesImage.color = new Color32(161, 255, 170, 255);
        }

        // With overrideSorting on, sortingOrder 3 applies to this canvas directly instead of being
        // inherited from a parent canvas.
        canvas.overrideSorting = true;
        canvas.sortingOrder = 3;
    }

}
