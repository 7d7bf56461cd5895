/*
 * Runs one grid cell's plant, which starts as grass and either grows into a fruit or vegetable or
 * stays as bad grass that periodically bites a neighbouring item. Init caches the child objects
 * and must run before Process, which is driven each frame: after timerGrow runs out it calls
 * GrassToFruit once. For good items, GrassToFruit starts a chain of tweens (scale the fruit,
 * shrink the grass, fade the grass, fade the fruit in) that ends with the item touchable. Bad
 * items count down BadGrassTimer, glow near two seconds, then pick a target through the
 * controller, and the Food and Parent fields link the eater and the eaten. Touching a touchable
 * item spawns a copy, which the controller registers as a moving pair with this object.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Holoville.HOTween;





public class ItemRef : InputBase 
{
	public PlaygroundController.ItemTypes type;


	/// <summary>
	/// Grid coordinates behind IndexI/IndexJ; BadGrassAct treats I+1 as the cell below and J+1 as
	/// the cell to the right, and RemoveObj frees this cell with them.
	/// </summary>
	private int LogicI;
	private int LogicJ;


	private SpriteRenderer RenderFruit;
	private SpriteRenderer RenderGrass;


	public Animator GrassAnim;
	public Animator FruitAnim;

	private GameObject Fruit;
	private GameObject Grass;


	private ParticleSystem Leafs;
	public ParticleSystem dots;

	private float timeAppear = 2f;

	public float BadGrassTimer = 8f;
	public bool Mooving;




	/// <summary>
	/// Set by GrassToFruit so Process calls it only once, even though timerGrow stays at or below
	/// zero afterwards.
	/// </summary>
	private bool setInit;

	public bool pickedUp;
	public bool toucheble;
	public bool eated;
	private float timerGrow = 1.5f;

	/// <summary>
	/// On a food item, Parent is the bad grass eating it; on bad grass, Food is its target.
	/// BadGrassAct sets both together.
	/// </summary>
	private ItemRef Parent;
	private ItemRef Food;

	private AudioSource AudioS;


	public int IndexI
	{
		set { LogicI = value; }
		get { return LogicI; }
	}
	public int IndexJ
	{
		set { LogicJ = value; }
		get { return LogicJ; }
	}


	public GameObject GetFruit()
	{
		return Fruit;
	}



	/// <summary>
	/// Throws if the "leafs", "Fruit" or "Plant" child is missing. The int overload of Range gives
	/// bad grass a first delay of 7 to 15 whole seconds.
	/// </summary>
	public void Init()
	{

		AudioS = gameObject.GetComponent<AudioSource>();
		eated = false;
		Leafs = gameObject.transform.FindChild("leafs").gameObject.GetComponent<ParticleSystem>();


		Fruit = gameObject.transform.FindChild("Fruit").gameObject;
		Grass = gameObject.transform.FindChild("Plant").gameObject;

		RenderFruit = Fruit.GetComponent<SpriteRenderer>();
		RenderGrass = Grass.GetComponent<SpriteRenderer>();
		GrassAnim = Grass.GetComponent<Animator>();
		FruitAnim = Fruit.GetComponent<Animator>();

		GrassAnim.enabled = true;

		if(type==PlaygroundController.ItemTypes.bad)
		{
			BadGrassTimer = UnityEngine.Random.Range(7,16);
			GrassAnim.SetTrigger("BadFruit");
		}
		else
		{
			GrassAnim.SetTrigger("GoodFruit");
		}
	}


	public void GrassToFruit()
	{
		setInit = true;

		SetSprite ();
		Leafs.Play();
		if(type!=PlaygroundController.ItemTypes.bad)
		{
			// Only good items run the tween chain; FadeGrass makes them touchable at its end. Bad
			// items become touchable at once.
			Fruit.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBounce).SetDelay(0.3f).OnStart(ShrinkGrass);
		}
		else
		{
			toucheble = true;
		}







	}


	public override bool OnTouchDown (Vector2 point)
	{
		// Returns true whether or not a copy was made.
		if(toucheble)
		{

            CreateCopy();
		}
		return true;
	}

	public Sprite Image;
	public void SetSprite()
	{
		// Grass is the default, so bad items keep it. The int overload of Range excludes its upper
		// bound, so every index lies inside the list.
		Image = PlaygroundController.Instance.Grass;
		if(type==PlaygroundController.ItemTypes.fruit)
		{
			int rand = UnityEngine.Random.Range(0,PlaygroundController.Instance.Fruits.Count);
			Image = PlaygroundController.Instance.Fruits[rand];
		}
		if(type==PlaygroundController.ItemTypes.veg)
		{
			int rand = UnityEngine.Random.Range(0,PlaygroundController.Instance.Vegs.Count);
			Image = PlaygroundController.Instance.Vegs[rand];
		}
		if(Image!=null)
		{
			// A sprite with this name leaves the renderer unchanged, but Image still holds it, and
			// CreateCopy passes it on.
			if(Image.name.Equals("Ideal_0"))
			{
				return;
			}
			RenderFruit.sprite = Image;
		}
	}

	/// <summary>
	/// Places the copy at the fruit's position, gives it this item's type and sprite, then hands
	/// the original and the copy to the controller as a pair.
	/// </summary>
	public void CreateCopy()
	{
		GameObject copy = Instantiate(PlaygroundController.Instance.CopyPref) as GameObject;

        copy.name = gameObject.name + " Copy";

        copy.transform.position = Fruit.transform.position;

        copy.GetComponent<CopyRef>().Type = type;
        copy.GetComponent<CopyRef>().Init(Image);

		PlaygroundController.Instance.SetMovingPair(gameObject,copy);

    }


	public void RemoveObj()
	{
		// The check keeps the on-screen bad grass count from going below zero.
		if(type==PlaygroundController.ItemTypes.bad && PlaygroundController.Instance.BadGrassOnScreenCount>0)
		{
			PlaygroundController.Instance.BadGrassOnScreenCount--; 
		}
		PlaygroundController.Instance.SetPositionFree(IndexI,IndexJ);
		PlaygroundController.Instance.ItemReferenceOnScreen.Remove(this);
		PlaygroundController.Instance.ItemsOnScreen.Remove(gameObject);
		Destroy(gameObject);
	}
		

	/// <summary>
	/// Called on a food item; it makes the biting grass stop and unlinks it.
	/// </summary>
	public void ClearFromEating()
	{
		if(Parent!=null)
		{
			Parent.StopEating();
			Parent = null;
			print("Obj "+gameObject.name+"  Parent Cleared Food NotEating");
		}
	}
		


	/// <summary>
	/// Does nothing while Mooving is true. A bite trigger fires only for the four direct
	/// neighbours: grass at (2,3) with food at (2,4) gets BiteRight. A diagonal target still gets
	/// Parent set, but no trigger fires.
	/// </summary>
	public void BadGrassAct()
	{
		if(!Mooving)
		{
			Food = PlaygroundController.Instance.GetNearFruit(this);
			if(Food!=null)
			{
				Food.Parent = this;
				if(Food.IndexI==IndexI && Food.IndexJ==IndexJ+1)
				{
					GrassAnim.SetTrigger("BiteRight");
				}
				else
				{
					if(Food.IndexI==IndexI && Food.IndexJ==IndexJ-1)
					{
						GrassAnim.SetTrigger("BiteLeft");
					}
					else
					{
						if(Food.IndexI==IndexI+1 && Food.IndexJ==IndexJ)
						{
							GrassAnim.SetTrigger("BiteDown");
						}
						else
						{
							if(Food.IndexI==IndexI-1 && Food.IndexJ==IndexJ)
							{
								GrassAnim.SetTrigger("BiteUp");
							}
						}
					}
				}




			}
		}
	}

	public void StartChewingNastyFood()
	{
		if(Food!=null)
		{
			Food.toucheble = false;
			Food.Eating();

		}
		else
		{
			print("Chewing food=null"+gameObject.name);
		}

	}

	public void Eating()
	{
			FruitAnim.enabled = true;
			FruitAnim.SetTrigger("Eating");
			dots.Play();
			AudioController.PlayStream(AudioS,PlaygroundController.Instance.Chewing);
	}

	/// <summary>
	/// Undoes Eating on the target: it becomes touchable again, gets the StopEating trigger, its
	/// audio stops, and Food is cleared. The food's Parent link is cleared by ClearFromEating.
	/// </summary>
	public void StopEating()
	{
		if(Food!=null)
		{
			Food.toucheble = true;
			Food.FruitAnim.SetTrigger("StopEating");
			AudioController.StopStream(Food.AudioS);
			Food = null;
			print("BadGrass Stoped Eating");
		}
	}



	public void Process()
	{
		timerGrow-=Time.deltaTime;
		if(timerGrow<=0f && !setInit)
		{
			GrassToFruit();
		}

		if(type==PlaygroundController.ItemTypes.bad)
		{

			if(!pickedUp)
			{
				BadGrassTimer-=Time.deltaTime;
				// Time falls by a whole frame each step, so Glow can fire on several frames while
				// the timer is between 1.5 and 2.
				if(BadGrassTimer<=2f && BadGrassTimer>=1.5f)
				{
					GrassAnim.SetTrigger("Glow");
				}
				if(BadGrassTimer<=0f)
				{
					// Later bites come every 10 seconds; while pickedUp is true the timer is
					// frozen.
					BadGrassTimer = 10f;
					BadGrassAct();
				}
			}

		}
	}



	/// <summary>
	/// Starts when the fruit's scale tween starts; its own start then launches FadeGrass.
	/// </summary>
	private void ShrinkGrass()
	{
        Grass.transform.DOScale(Vector3.zero, 1f).SetEase(Ease.OutBounce).SetDelay(0.3f).OnStart(FadeGrass);
    }
    private void FadeGrass()
    {
        // The item becomes touchable as soon as the grass starts fading, before the fruit's 1.3 s
        // fade-in ends and its animator is enabled.
        RenderGrass.DOFade(0f, 0.5f).OnStart(
            () =>
            {
                toucheble = true;

                RenderFruit.DOFade(1f, 1.3f).OnComplete(() =>
                {
                    FruitAnim.enabled = true;
                });
            });

    }

    private void ShowFruit()
    {
        toucheble = true;
        RenderFruit.DOFade(1f, 1.3f).OnComplete(() =>
        {
            FruitAnim.enabled = true;
        });
    }
    private void EnableFruitAnim()
    {
        FruitAnim.enabled = true;
    }
}
