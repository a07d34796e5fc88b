/*
 * Runs a per-level timer. StartClock chooses a mode from gc.levelFeeling, then from challenges:
 * 15-second HarmAtIntervals cycles, a 150 s FindBombs countdown, 4:00 or 2:30 time limits, or
 * none, which hides the clock. While countingDown is true, Update formats m:ss, flashes red in the
 * last 31 s and handles zero per mode. In co-op it also slides the clock toward a position that
 * depends on the minimap.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Class to manage time and limits
/// </summary>
public class Clock : MonoBehaviour {
    //Object Components
    GameController gc;
    public Text clockText;

    //Time related functions
    public float timeLeft;
    public string prevMinutes;
    /// <summary>
    /// Parsed in Update only after prevMinutes equals "0", so its null start value is never parsed
    /// there.
    /// </summary>
    public string prevSeconds;
    public bool flashing;
    /// <summary>
    /// Once true, ticking stops and zero handling does not repeat; HarmAtIntervals never sets it.
    /// </summary>
    public bool reachedZero;

    public bool countingDown;

    public CanvasGroup canvasGroup;

    private Transform tr;

    /// <summary>
    /// Keeps the empty-text path from starting overlapping flashes.
    /// </summary>
    private bool clockFlashing;

    // Use this for initialization
    void Start() {
        gc = GameController.gameController;
        clockText = transform.GetChild(0).GetComponent<Text>();
        this.canvasGroup = this.GetComponent<CanvasGroup>();
        this.tr = this.transform;
    }

    public void StartClock() {
        if (gc.levelFeeling == "HarmAtIntervals") {
            // Floor of 15.999 is 15, so 0:15 shows for nearly a full second.
            this.timeLeft = 15 + 0.999f;
            this.countingDown = false;
            this.clockText.text = string.Empty;
        } else if (gc.levelFeeling == "FindBombs") {
            // 149.999 gives Floor(/60) = 2 and Floor(%60) = 29, so the display starts at 2:29.
            this.timeLeft = 150 - 0.001f;
            this.countingDown = false;
            this.clockText.text = string.Empty;
        } else if (gc.challenges.Contains("TimeLimit")) {
            this.timeLeft = 4 * 60 + 0f;
            this.countingDown = true;
        } else if (gc.challenges.Contains("TimeLimit2")) {
            this.timeLeft = 2 * 60 + 30;
            this.countingDown = true;
        } else {
            this.gameObject.SetActive(false);
        }
    }

    public void StopClock() {
        this.countingDown = false;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Text turns white for two frames, then red if the last shown seconds are 31 or fewer.
    /// </summary>
    public IEnumerator clockFlash() {
        this.clockFlashing = true;
        this.clockText.color = Color.white;
        yield return null;
        yield return null;
        if (int.Parse(prevSeconds) < 32) {
            this.clockText.color = Color.red;
        }
        this.clockFlashing = false;
    }

    // Update is called once per frame
    void Update() {
        if (this.countingDown) {
            // For example, timeLeft 75.4 gives "1" and "15".
            string minutes = Mathf.Floor((timeLeft) / 60).ToString("0");
            string seconds = Mathf.Floor((timeLeft) % 60).ToString("00");

            if (this.prevMinutes == "0" && int.Parse(this.prevSeconds) < 32 && this.prevSeconds != seconds) {
                StartCoroutine(clockFlash());
            } else {
                if (int.Parse(seconds) >= 31) {
                    this.clockText.color = Color.white;
                }
            }

            // Only seconds are checked, so 2:10 is also drawn at 0.75 scale.
            if (int.Parse(seconds) >= 31) {
                this.clockText.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
            } else {
                this.clockText.rectTransform.localScale = new Vector3(0.75f, 0.75f, 1f);
            }

            this.prevMinutes = minutes;
            this.prevSeconds = seconds;

            // Empty text marks the first frame; seconds are written unpadded (e.g. "0:15") and a
            // flash starts.
            if (this.clockText.text != string.Empty) {
                this.clockText.text = minutes + ":" + seconds;
            } else {
                this.clockText.text = minutes + ":" + Mathf.Floor((timeLeft) % 60);
                if (!clockFlashing) {
                    StartCoroutine(clockFlash());
                }
            }

            // Time freezes only when every player has stopTime; an empty player list also freezes
            // it.
            bool checksOutTimer = true;
            if (gc.levelFeeling != "FindBombs" && gc.levelFeeling != "HarmAtIntervals") {
                int playersWithTimeStopped = 0;
                for (int i = 0; i < this.gc.playerAgentList.Count; i++) {
                    if (this.gc.playerAgentList[i].stopTime) {
                        playersWithTimeStopped = playersWithTimeStopped + 1;
                    }
                }
                if (playersWithTimeStopped == this.gc.playerAgentList.Count) {
                    checksOutTimer = false;
                }
            }

            if (checksOutTimer && !reachedZero) {
                timeLeft -= Time.deltaTime;
            }

            // Uses strings formatted before the decrement, so this fires on the first frame where
            // timeLeft is in [0, 1).
            if (minutes == "0" && seconds == "00" && !reachedZero) {
                if (gc.levelFeeling == "HarmAtIntervals") {
                    this.gc.levelFeelingsScript.HarmAtInterval();
                    // Restarts the 15-second cycle; reachedZero stays false.
                    this.timeLeft = 15 + 0.999f;
                    this.clockText.text = minutes + ":" + 15;
                } else if (gc.levelFeeling == "FindBombs") {
                    this.timeLeft = 0f;
                    this.reachedZero = true;
                    this.gc.levelFeelingsScript.FindBombsExplode();
                } else if (gc.challenges.Contains("TimeLimit") || gc.challenges.Contains("TimeLimit2")) {
                    this.timeLeft = 0f;
                    this.reachedZero = true;
                    // Player one is killed here, and player two too in co-op mode.
                    this.gc.playerAgent.Suicide();
                    this.gc.playerAgent.deathMethod = "OutOfTime";
                    this.gc.playerAgent.deathKiller = "Self";
                    if (this.gc.coopMode) {
                        this.gc.playerAgent2.Suicide();
                        this.gc.playerAgent2.deathMethod = "OutOfTime";
                        this.gc.playerAgent2.deathKiller = "Self";
                    }
                }
            }

            // Scaling by 60·deltaTime/timeScale gives about 0.2 per frame at 60 fps, whatever the
            // time scale; the timeScale > 0 check keeps the division safe.
            if (this.gc.coopMode && Time.timeScale > 0f) {
                if (this.gc.mainGUI.openedMinimap) {
                    if (this.gc.splitScreen) {
                        this.tr.localPosition = Vector3.Lerp(this.tr.localPosition, new Vector3(0f, 220f, this.tr.localPosition.z), 0.2f * Time.deltaTime * 60f * (1f / Time.timeScale));
                    } else {
                        this.tr.localPosition = Vector3.Lerp(this.tr.localPosition, new Vector3(228f, 464f, this.tr.localPosition.z), 0.2f * Time.deltaTime * 60f * (1f / Time.timeScale));
                    }
                } else {
                    this.tr.localPosition = Vector3.Lerp(this.tr.localPosition, new Vector3(0f, 464f, this.tr.localPosition.z), 0.2f * Time.deltaTime * 60f * (1f / Time.timeScale));
                }
            }
        }
    }
}
