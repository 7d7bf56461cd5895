/*
 * Relays animation events to the ItemRef on the parent object. StopEatingEat forwards StopEating,
 * and Eated asks the parent to remove the object, printing a message when no ItemRef is found.
 */
using UnityEngine;

public class FruitToParentScr : MonoBehaviour {
	public void StopEatingEat()
	{
		transform.parent.GetComponent<ItemRef>().StopEating();
	}
	public void Eated()
	{
		if(transform.parent.GetComponent<ItemRef>() != null)
		{
			transform.parent.GetComponent<ItemRef>().RemoveObj();
		}
		else
		{
			print ("Plant Cant find parent VEGFRUIT");
		}
	}
}
