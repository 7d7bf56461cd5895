/*
 * The semi-transparent copy of an item that follows the finger during a drag. Init takes input
 * focus, sets the sprite at half alpha and applies the playground's item scale. Each move places
 * the copy offset by half its scaled sprite size, at z -0.7. Release destroys it and tells
 * PlaygroundController that the drag has ended.
 */
using UnityEngine;

public class CopyRef : InputBase {
	public PlaygroundController.ItemTypes Type;
	private SpriteRenderer Render;
	/// <summary>
	/// Set once RemoveSelf has run; OnTouchUp then skips the removal and only prints a message.
	/// </summary>
	private bool Destroying;
	public void Init (Sprite sprite) {
		Render = gameObject.GetComponent<SpriteRenderer>();
		focus = true;
		InputManager.Instance.SetFocus(this);
		SetSprite(sprite);
		Vector4 vc = Render.color;
		Render.color=new Vector4(vc.x,vc.y,vc.z,0.5f);
		transform.localScale = new Vector3(PlaygroundController.Instance.Scale4Item,PlaygroundController.Instance.Scale4Item,1);

	}

	public void SetSprite(Sprite spr)
	{
		Render.sprite = spr;
	}

	public override bool OnTouchMove (Vector2 point) {
		if (focus) { 
			gameObject.transform.position = new Vector3(point.x - Render.sprite.bounds.size.x*transform.localScale.x*0.5f,
			                                            point.y - Render.sprite.bounds.size.y*transform.localScale.y*0.5f,
			                                            -0.7f);
		}
		return false;
	}

	public override bool OnTouchUp (Vector2 point) {
		if (focus) {
			if(!Destroying)
			{
				RemoveSelf();
				PlaygroundController.Instance.RemoveMoovingObj();
			}
			else
			{
				print ("NOT DELETED");
			}

			focus = false;
		}
		return false;
	}

	public void RemoveSelf () {
		Destroying = true;
		InputManager.Instance.RemoveFocus(this);
		focus = false;
		Destroy(gameObject);

	}
}
