/*
 * Collects a feedback message, sends it as an HTTP GET to a mail script, and shows the outcome in
 * a status label. JustOpened must run before any submission, because it looks up the child fields
 * and buttons that the other methods use. SubmitFeedback starts submitForm, which stores a
 * SendResult in uploadReturn and then calls updateStatus to show the matching message and
 * re-enable the buttons. isRunning stays true while a submission is in progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FeedbackForm : MonoBehaviour 
{
	private GameController gc;

	public GameObject mainMenu;

	private InputField feedbackName;
	private InputField feedbackEmail;
	public InputField feedbackText;

	public Button sendButton;
	public Button closeButton;
	private Text feedbackStatus;

	private bool sent = false;

	private const string allowedChars = "ABCDEFGHJKLMNOPQRSTUVWXYZ0123456789";

	private const string secretKey = "YOUR_SECRET_KEY";

	private const string mailScriptURL = "http://feedback-mail.example/MailScript.php";

	private SendResult uploadReturn;

	public bool isRunning = false;

	// Use this for initialization
	void Awake () 
	{
		gc = GameController.gameController;
	}

	void Start () 
	{



	}
	
	public void JustOpened()
	{
		// Children are found by name, so a missing child throws here. The found references are
		// reused by every later submission.
		feedbackStatus = transform.FindChild("FeedbackStatus").GetComponent<Text>();
		feedbackName = transform.Find("FeedbackName").GetComponent<InputField>();
		feedbackEmail = transform.Find("FeedbackEmail").GetComponent<InputField>();
		feedbackText = transform.FindChild("Scroll View").transform.FindChild("Viewport").transform.Find("FeedbackInput").GetComponent<InputField>();
		sendButton = transform.Find("FeedbackSendButton").GetComponent<Button>();
		closeButton = transform.Find("FeedbackCloseButton").GetComponent<Button>();

		// Re-enables sending, which stays off after a successful send.
		sendButton.interactable = true;

		feedbackStatus.text = string.Empty;
	}

	public void SubmitFeedback()
	{
		StartCoroutine(submitForm());
	}
	
	private IEnumerator submitForm()
	{
		bool error = false;

		isRunning = true;

		// Both buttons stay disabled until updateStatus runs, so the form cannot be resent or
		// closed mid-request.
		sendButton.interactable = false;
		closeButton.interactable = false;

		// Only the message text is required; an empty name or email is still sent as a blank line.
		if(string.IsNullOrEmpty(feedbackText.text))
		{
			uploadReturn = SendResult.FIELDS_EMPTY;
			error = true;
		}
		
		if(!error)
		{

			
			//take a md5-hash of email + subject + secret
			string hash = MailUtils.getMD5("user@user.comFeedbackYOUR_SECRET_KEY");
			string myName = "User";
			string myEmail = "user@user.com";

			//create a random string of n letters
			string randLetters = string.Empty;
			for(int i = 0;i < 6;i ++)
			{
				int letNum = UnityEngine.Random.Range(0, 26);
				char let = (char)(97 + letNum);
				randLetters += let;
			}
			string subj = "Feedback";
			
			//prepare the url string
			string url = "http://feedback-mail.example/MailScript.php?message=" + WWW.EscapeURL(feedbackName.text + "\n" + feedbackEmail.text + "\n\n" + gc.version + " - " + gc.versionDate + "\n\n" + feedbackText.text)
				+ "&subject=" + WWW.EscapeURL(subj)
					+ "&email=" + myEmail
					+ "&name=" + myName
					+ "&hash=" + hash;
			// Start a download of the given URL
			WWW www = new WWW(url);
			
			// Wait for download to complete
			yield return www;
			
			// Any non-empty error string becomes OTHER and shows the generic error message.
			if (string.IsNullOrEmpty(www.error))
			{
				uploadReturn = SendResult.SUCCESSFUL;
			}
			else//error occured
			{ 	
				Debug.Log(www.error);	// error msg
				uploadReturn = SendResult.OTHER;
			}
			
		}

		updateStatus();

		isRunning = false;
	}
	
	
	private void updateStatus()
	{
		switch(uploadReturn)
		{
		case SendResult.SUCCESSFUL:
			feedbackStatus.text = "Successfully sent";
			closeButton.interactable = true;
			// After a success the message is cleared, and send stays disabled until JustOpened
			// runs again.
			feedbackText.text = string.Empty;
			break;
		case SendResult.INVALID_EMAIL:
			feedbackStatus.text = "Invalid E-Mail";
			sendButton.interactable = true;
			closeButton.interactable = true;
			break;
		case SendResult.CAPTCHA_NOT_MATCH:
			feedbackStatus.text = "Captcha does not match";
			sendButton.interactable = true;
			closeButton.interactable = true;
			break;
		case SendResult.FIELDS_EMPTY:
			feedbackStatus.text = "Message field must be filled in";
			sendButton.interactable = true;
			closeButton.interactable = true;
			break;
		default:
			feedbackStatus.text = "An error has occurred";
			sendButton.interactable = true;
			closeButton.interactable = true;
			break;
		}
	}
}
