using UnityEngine;
using System.Collections;

public class PickUp : GameMaster {
	bool collected;
	public bool tempDestroy;
	RogueObject rogueObject;
	void Start(){
		//check for rogue object
		if (GetComponent<RogueObject>() != null){
			rogueObject = GetComponent<RogueObject>();
		}
	}
	
	void OnTriggerEnter(Collider collider) {
		OnCollide(collider.gameObject);
	}
	
	public void OnCollide(GameObject collider){
		if (collider.tag == "player" && collider.GetComponent<Player>() != null){
			// A rogue object stays uncollectable until IsCollectable returns true.
			if (rogueObject != null && !rogueObject.IsCollectable()){
				//don't collect unless it is the final object.
				return;
			}
			// collected guards against a second trigger before Destroy takes effect at frame end.
			// The tempDestroy path never sets it, so that pickup can be collected again after it
			// reappears.
			if (CheckToPickUp() && !collected){
				//update the pickup manager to true if there is one.
				PickUpObject();
				//when you pick up a pickup, tell the boss it is no longer there (dependent on boss not pickups)
				//I know it is a late modification but it makes more sense to do it like this than go back and change everything.
				if (GetActiveLevel().IsBossLevel() && GetActiveLevel().bossMonster.GetComponent<SkeletonBoss>() != null){
					// Runs on every collection, including each reappearance of a tempDestroy
					// pickup.
					GetActiveLevel().bossMonster.GetComponent<SkeletonBoss>().ChangeNumberOfPickUps(-1);
				}
				if (impact != null){
					Transform impactObject = (Transform)Instantiate(impact.transform, transform.position, Quaternion.identity);
					impactObject.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
				}
				if (tempDestroy){
					// The pickup is hidden and its collider disabled for 2 seconds instead of
					// being destroyed.
					sphereCollider.enabled = false;
					subObject.gameObject.SetActive(false);
					StartCoroutine(TempDestroyIEnumerator());
				}
				else{
					collected = true;
					Destroy(gameObject);
				}
			}
		}
	}
	IEnumerator TempDestroyIEnumerator(){
		yield return new WaitForSeconds(2f);
		sphereCollider.enabled = true;
		subObject.gameObject.SetActive(true);
	}
	/// <summary>
	/// Override points for subclasses: CheckToPickUp can veto collection, PickUpObject applies the
	/// effect.
	/// </summary>
	public virtual bool CheckToPickUp(){
		return true;
	}
	public virtual void PickUpObject(){
	}
	public SphereCollider sphereCollider;
	public Transform subObject;
	public PlayerAttack impact;
}
