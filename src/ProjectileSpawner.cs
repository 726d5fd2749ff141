using UnityEngine;
using System.Collections.Generic;

public class ProjectileSpawner : MonoBehaviour {
	public GameObject projectile;	//Ammus-prefab
	public GameObject boss;			//BossFightHandlerin objekti

	List<Ammus> ammukset = new List<Ammus>();

	public void Spawn(string sana, GameObject target){
		GameObject uusi = (GameObject)Instantiate(projectile);
		uusi.transform.position = transform.position;
		Ammus ammus = uusi.GetComponent<Ammus>();
		ammus.sana = sana;
		ammus.target = target;
		ammus.spawner = this;
		ammukset.Add(ammus);
	}

	/// <summary>
	/// Destroys the projectile carrying the word; a word with no projectile (it already hit) is no
	/// error.
	/// </summary>
	public void Tarkista(string sana){
		foreach(Ammus ammus in ammukset){
			if(ammus.sana == sana){
				ammukset.Remove(ammus);
				Destroy(ammus.gameObject);
				return;
			}
		}
	}

	public void TuhoaKaikki(){
		foreach(Ammus ammus in ammukset){
			Destroy(ammus.gameObject);
		}
		ammukset.Clear();
	}

	public void Poista(Ammus ammus){
		ammukset.Remove(ammus);
	}
}
