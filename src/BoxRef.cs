/*
 * A target box that accepts a dragged copy whose item type matches its own. On touch-up, a match
 * fades out and destroys any Arrow child, then hands the box to
 * PlaygroundController.PeppaMoveItemToBox. A mismatch while something is being dragged counts as a
 * wrong move and adds -5 at the box's position.
 */
using UnityEngine;
using DG.Tweening;

public class BoxRef : InputBase {
	public PlaygroundController.ItemTypes Type;
	
	public void Init () {

	}
	public Vector3 GetBounce()
	{
				return transform.position;

		
	}
	

	public override bool OnTouchUp (Vector2 point)
	{
		if(CheckObj())
		{
			if(transform.FindChild("Arrow") != null)
			{
				GetComponent<Animator>().SetBool("Blinck", false);
				transform.FindChild("Arrow").gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(()=>{
					GetComponent<Animator>().SetBool("Blinck", false);
					transform.FindChild("Arrow").gameObject.SetActive(false);
					Destroy( transform.FindChild("Arrow").gameObject);
				});
			}

			PlaygroundController.Instance.PeppaMoveItemToBox(gameObject);


	
		}
		else{
			if(PlaygroundController.Instance.GetMovingObject()  != null)
			{
				PlaygroundController.Instance.WrongMove();
				PlaygroundController.Instance.Adder(gameObject.transform.position, -5);


			}
		}
		return true;
	}
	/// <summary>
	/// True only when a dragged copy exists and its CopyRef Type equals this box's Type; with
	/// nothing being dragged it returns false.
	/// </summary>
	public bool CheckObj()
	{
		if(PlaygroundController.Instance.GetMovingCopy() != null)
		{
			PlaygroundController.ItemTypes t = PlaygroundController.Instance.GetMovingCopy().GetComponent<CopyRef>().Type;
			if(Type == t)
			{

				return true;
			}
		}
		return false;
	}
	void RemoveArrow()
	{
		GetComponent<Animator>().SetBool("Blinck", false);
		transform.FindChild("Arrow").gameObject.SetActive(false);
		Destroy( transform.FindChild("Arrow").gameObject);
	}
}
