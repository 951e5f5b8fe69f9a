/*
 * Keeps one board card's state (empty, obstacle, destroyed, face index) in step with its tk2d
 * sprite and forwards gameplay actions to its PlayMaker FSM as named events. The state properties
 * drive the sprite directly: empty hides it, and obstacle or index choose the frame. Each frame,
 * Update pushes the card's own alpha, multiplied by the owning table's alpha, into the sprite
 * colour. Init resets the card and runs both on Start and when the card is spawned again from a
 * pool.
 */
using System;
using UnityEngine;

public class PlayCard : MonoBehaviour
{
	public PlayTable	mPlayTable;
	public int			x;
	public int			y;
	
	int nIndex;
	
	bool bIsEmpty;
	bool bIsObstacle;
	bool bIsDestroy;
	
	public tk2dSprite		mCardSprite;
	public PlayMakerFSM		mPlayerMakerFSM;
	
	[SerializeField] Color mColor = Color.white;
	
	/// <summary>
	/// Hiding the sprite's GameObject is how an empty cell disappears; the card object itself stays
	/// active.
	/// </summary>
	public bool IsEmpty
	{
		get	{ return bIsEmpty; }
		set
		{
			bIsEmpty = value;
			CardSprite.gameObject.SetActive(!bIsEmpty);
		}
	}
	
	/// <summary>
	/// Obstacles always show frame 0, while nIndex is kept so that clearing the flag restores the
	/// card's own face.
	/// </summary>
	public bool IsObstacle
	{
		get	{ return bIsObstacle; }
		set
		{
			bIsObstacle = value;
			if( bIsObstacle )
				CardSprite.SetSprite(0);
			else
				CardSprite.SetSprite(nIndex);
		}
	}
	
	public bool IsDestroy
	{
		get	{ return bIsDestroy; }
		set
		{
			bIsDestroy = value;
		}
	}
	
	/// <summary>
	/// Writes are dropped while the card is an obstacle, so Index must be set before IsObstacle
	/// becomes true (Init and PlayTable.LoadData keep that order).
	/// </summary>
	public int Index
	{
		get	{ return nIndex; }
		set
		{
			if( bIsObstacle ) return;
			
			nIndex = value;
			CardSprite.SetSprite(nIndex);
		}
	}
	
	public tk2dSprite CardSprite
	{
		get { return GetCardSprite(); }
	}
	
	/// <summary>
	/// Looks up the child named "Sprite (Card)" once and caches it, so the state setters can be
	/// used before Start has run.
	/// </summary>
	tk2dSprite GetCardSprite()
	{
		if (mCardSprite == null)
		{
			mCardSprite = transform.FindChild("Sprite (Card)").GetComponent<tk2dSprite>();
		}
		return mCardSprite;	
	}
	
	public Color color
	{
		get { return mColor; }
		set
		{
			if (!mColor.Equals(value))
			{
				mColor = value;
			}
		}
	}
	
	public float alpha
	{
		get { return mColor.a; }
		set
		{
			Color c = mColor;
			c.a = value;
			color = c;
		}
	}
	
	/// <summary>
	/// Example: card alpha 0.5 with table alpha 0.4 gives 0.2 on the sprite.
	/// </summary>
	public float finalAlpha
	{
		get
		{
			return (mPlayTable != null) ?
				mColor.a * mPlayTable.alpha : mColor.a;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		mPlayerMakerFSM = GetComponent<PlayMakerFSM>();
		
		Init();
	}
	
	/// <summary>
	/// IsObstacle is cleared before Index is assigned, because the Index setter does nothing while
	/// the card is an obstacle.
	/// </summary>
	public void Init()
	{
		IsEmpty = true;
		IsDestroy = false;
		IsObstacle = false;
		
		alpha = 1;
		
		Index = 1;
	}
	
	void Update ()
	{
		// Once both the card and its sprite are faded to near zero the sprite update is skipped.
		if (finalAlpha < 0.0001f && CardSprite.color.a < 0.0001f) return;
		
		// The sprite colour is rewritten only when its alpha differs, keeping its RGB and
		// replacing only the alpha.
		if (finalAlpha != CardSprite.color.a)
		{
			CardSprite.color = new Color(CardSprite.color.r, CardSprite.color.g, CardSprite.color.b, finalAlpha);
		}
	}
	
	/// <summary>
	/// Re-enables this component and its FSM and resets state, so a pooled card that is reused
	/// starts with no leftover flags.
	/// </summary>
	void OnSpawned()
	{
		enabled = true;
		
		mPlayerMakerFSM = GetComponent<PlayMakerFSM>();
		mPlayerMakerFSM.enabled = true;
		
		Init();
	}
	
	void OnDespawned()
	{
	}
	
	/// <summary>
	/// These event methods do nothing when no FSM was found on the object.
	/// </summary>
	public void Pick()
	{
		if( mPlayerMakerFSM != null )
		{
			mPlayerMakerFSM.SendEvent("PlayCard / Pick");
		}
	}
	
	public void UnPick()
	{
		if( mPlayerMakerFSM != null )
		{
			mPlayerMakerFSM.SendEvent("PlayCard / UnPick");
		}
	}
	
	/// <summary>
	/// The destroyed flag is set before the event, so FindMatchCard and the bonus calls skip this
	/// card at once.
	/// </summary>
	public void Explode()
	{
		bIsDestroy = true;
		
		if( mPlayerMakerFSM != null )
		{
			mPlayerMakerFSM.SendEvent("PlayCard / Explode");
		}
	}
	
	/// <summary>
	/// Empty, obstacle and destroyed cards ignore bonus on and off.
	/// </summary>
	public void BonusOn()
	{
		if( IsEmpty || bIsObstacle || bIsDestroy ) return;
		
		if( mPlayerMakerFSM != null )
		{
			mPlayerMakerFSM.SendEvent("PlayCard / Bonus On");
		}
	}
	
	public void BonusOff()
	{
		if( IsEmpty || bIsObstacle || bIsDestroy ) return;
		
		if( mPlayerMakerFSM != null )
		{
			mPlayerMakerFSM.SendEvent("PlayCard / Bonus Off");
		}
	}
}
