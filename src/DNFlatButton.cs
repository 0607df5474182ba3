/*
 * Sprite button: a press inside its hit box plays the click sound, runs any set callback and
 * returns true.
 */
using UnityEngine;
using DG.Tweening;

public class DNFlatButton : DNButtonBase
{
    protected bool selected;
    public SpriteRenderer picture;
     
    public override void Init()
	{
        // Must run before any press, since the hit test reads picture.
        picture = GetComponent<SpriteRenderer>();
	}
	public override bool OnMouseDown (Vector2 pos)
	{
        if (HitTestSmart(pos))
        {
            DNSoundManager.GetInstance().PlaySound("click", 1f);
            if (callback != null)
            {
                callback();
            }
            return true;
        }
		return false;
	}

    protected override bool HitTestSmart(Vector2 pos)
    {
        // Used as a half-extent: width 1, hitZoneScaleX 0.5 and scale 1 accept x within position
        // ±0.5.
        float w = picture.bounds.size.x * hitZoneScaleX * picture.transform.localScale.x;
        float h = picture.bounds.size.y * hitZoneScaleY * picture.transform.localScale.y;

        return pos.x > (transform.position.x - w) && pos.x < (transform.position.x + w) &&
         pos.y > (transform.position.y - h) && pos.y < (transform.position.y + h);
    }
}
