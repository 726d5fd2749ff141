using UnityEngine;

public class GuageBox : MonoBehaviour {
	string sana = string.Empty;			//Boksin sana
	string kirjoitettu = string.Empty;	//Sanasta kirjoitettu osa

	Camera kamera;
	GUIStyle tyyli;

	void Start () {
		kamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		tyyli = (GameObject.Find("GameHelper").GetComponent("GameHelper") as GameHelper).giveTwoLine();
	}

	/// <summary>
	/// Shows the word and wakes the props under the box.
	/// </summary>
	public void Aktivoi(string uusiSana){
		sana = uusiSana;
		kirjoitettu = string.Empty;
		// Child objects that have no Activate method are skipped without an error.
		BroadcastMessage("Activate", null, SendMessageOptions.DontRequireReceiver);
	}

	public void setKirj(string kirj){
		kirjoitettu = kirj;
	}

	public void resetKirj(){
		kirjoitettu = string.Empty;
	}

	public void Sammuta(){
		sana = string.Empty;
		kirjoitettu = string.Empty;
		BroadcastMessage("DeActivate", null, SendMessageOptions.DontRequireReceiver);
	}

	void OnGUI () {
		if(sana != string.Empty){
			// Screen y runs up, GUI y down.
			Vector3 sijainti = kamera.WorldToScreenPoint(transform.position);
			// A 200 by 50 box centred on the point with its bottom edge on it, so a point at x 400
			// spans x 300 to 500.
			GUI.Box(new Rect(sijainti.x - 100, (Screen.height - sijainti.y) - 50, 200, 50), sana + "\n" + kirjoitettu, tyyli);
		}
	}
}
