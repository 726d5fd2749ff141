using UnityEngine;

public class Ammus : MonoBehaviour {
	public float speed;		//Yksikköä sekunnissa

	// ProjectileSpawner sets these when it spawns the projectile.
	internal string sana = string.Empty;
	internal GameObject target;
	internal ProjectileSpawner spawner;

	Camera kamera;
	GUIStyle tyyli;

	void Start () {
		kamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		tyyli = (GameObject.Find("GameHelper").GetComponent("GameHelper") as GameHelper).giveTargetStyle();
	}

	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);

		// An arriving projectile costs the player a heart.
		if(Vector3.Distance(transform.position, target.transform.position) < 0.1f){
			(spawner.boss.GetComponent("BossFightHandler") as BossFightHandler).PlayerTakesHit();
			spawner.Poista(this);
			Destroy(gameObject);
		}
	}

	void OnGUI () {
		Vector3 sijainti = kamera.WorldToScreenPoint(transform.position);
		GUI.Box(new Rect(sijainti.x - 100, (Screen.height - sijainti.y) - 25, 200, 25), sana, tyyli);
	}
}
