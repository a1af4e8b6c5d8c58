/*
 * Store buttons pass product ids to IntegrationManager as consumable or non-consumable purchases,
 * and the back button hides the panel it is given.
 */
using UnityEngine;

public class Store : MonoBehaviour {


	public void Buy_Consumeable(string id)
	{
		IntegrationManager.Instance.Purchase_Consumable (id);
	}
	public void Buy_NonConsumable(string id)
	{
		IntegrationManager.Instance.Purchase_NonConsumable (id);
	}


	public void btnBack(GameObject store)
	{
		store.SetActive (false);
	}

}
