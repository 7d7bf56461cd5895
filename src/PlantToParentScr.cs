/*
 * Passes a chewing event to the ItemRef on this object's parent, and prints a message when the
 * parent has no ItemRef.
 */
using UnityEngine;

public class PlantToParentScr : MonoBehaviour
{
    public void Chewing()
    {
        if(transform.parent.GetComponent<ItemRef>() != null)
        {
            transform.parent.GetComponent<ItemRef>().StartChewingNastyFood();
        }
        else
        {
            print("Plant Cant find parent VEGFRUIT");
        }
    }
}
