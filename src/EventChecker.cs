using UnityEngine;
using System;
using System.Collections;


public class EventChecker : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}	
	
	IEnumerator EventCheck_For_Minute()
	{
		// One wait object is reused. A new download starts every 60 s without waiting for the
		// previous one.
		WaitForSeconds kWait = new WaitForSeconds(60.0f);		 //1분마다 체크
		
		while(true)
		{
		    StartCoroutine(server_xml_get("http://203.0.113.10/event/server_notice.xml")); 
				
			yield return kWait;
		}
		
		
    }
	
     // 예: WWW 서버로부터 다운로드 
    IEnumerator server_xml_get(string _url) 
    { 
        WWW www = new WWW(_url);

		yield return www;
		// On error it logs and stops.
		if (www.error != null) 
        {
             print("ERROR ERROR : server_xml_get " + www.error.ToString());
			 yield return false;
			 yield break;
        }

        string xml_str = www.text.Trim();
        // Expects at least four lines of text; a shorter notice is skipped.
        string[] xml_Parse = xml_str.Split('\n');
		if (xml_Parse.Length < 4)
		{
			yield break;
		}

		print (xml_Parse[0]);
		print (xml_Parse[1]);
		print (xml_Parse[2]);
		print (xml_Parse[3]);
		
    }

}
