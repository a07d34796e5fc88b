// Stand-in for the feedback mailer's helper script: MailUtils.getMD5 (a real MD5, lowercase hex) and the
// SendResult answers of the mail server.
using System.Security.Cryptography;
using System.Text;

public static class MailUtils
{
	public static string getMD5(string input)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
		StringBuilder hex = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash) hex.Append(b.ToString("x2"));
		return hex.ToString();
	}
}

public enum SendResult
{
	SUCCESSFUL,
	INVALID_EMAIL,
	CAPTCHA_NOT_MATCH,
	FIELDS_EMPTY,
	OTHER
}
