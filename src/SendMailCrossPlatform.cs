using UnityEngine;

//This script simply open Email editor with SUBJECT and BODY MESSAGE.
//It opens the default system Email client configured on the device.
public class SendMailCrossPlatform
{
	//Send Email to someone
	public static void SendEmail( string email, string subject, string body )
	{
		subject = MyEscapeURL( subject );     //Replace white-space and special URL character
		
		//Eg. "Subject here" = "Subject%20here"
		
		body = MyEscapeURL( body );           //Replace white-space and special URL character
		
		//mailto: prefix must be there.
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	//Replace white-space and special URL character
	public static string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}
}
