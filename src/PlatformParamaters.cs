/*
 * Drives a platform from the player's three collected levels. Each frame it tints the platform
 * through PlatformColourEngine, and each physics step it switches the platform's layer, frees it
 * to spin on a hinge and rescales it. Collisions multiply the incoming body's velocity by the
 * bouncy level. Start must run first, because it caches the player, colour engine and rigidbody
 * that every other method reads.
 */
using UnityEngine;

[RequireComponent(typeof(PlatformColourEngine))]
public class PlatformParamaters : MonoBehaviour
{
    public ColourThreholds bouncy;
    public ColourThreholds rotate;
    public ColourThreholds growth;
    public Vector2 growthTarget;
    public float maxBounceBoost = 5f;
    public float maxBoostMagnitude = 15f;

    Collector player;
    PlatformColourEngine colour;
    Rigidbody2D body;
    Rigidbody2D anchor;
    Vector2 originalScale;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindWithTag("Player").GetComponent<Collector>();
        colour = GetComponent<PlatformColourEngine>();

        if (body == null)
        {
            body = gameObject.AddComponent<Rigidbody2D>();
        }

        body.isKinematic = true;

        // A kinematic anchor is placed at the platform's position and hinged to it, so once
        // FixedUpdate makes the body dynamic it turns about that point instead of falling.
        if (rotate.active <= 1f)
        {
            anchor = new GameObject("Anchor").AddComponent<Rigidbody2D>();
            anchor.transform.position = body.transform.position;
            anchor.isKinematic = true;

            HingeJoint2D hinge = body.gameObject.AddComponent<HingeJoint2D>();
            hinge.connectedBody = anchor;
        }

        originalScale = transform.localScale;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector3 bu = bouncy.GetConvertedColours(player.GetA());
        Vector3 ro = rotate.GetConvertedColours(player.GetB());
        Vector3 gr = growth.GetConvertedColours(player.GetC());
        // Red carries rotate, green carries growth and blue carries bouncy; both colours take the
        // largest x component as their alpha.
        Color rim = new Color(ro.x, gr.x, bu.x, Mathf.Max(ro.x, gr.x, bu.x));
        Color fill = new Color(ro.y, gr.y, bu.y, Mathf.Max(ro.x, gr.x, bu.x));
        colour.overlayLevel = Mathf.Max(bu.z, ro.z, gr.z);
        colour.rimColour = rim;
        colour.fillColour = fill;
    }

    void FixedUpdate()
    {
        if (bouncy.Walkable(player.GetA()) || rotate.Walkable(player.GetB()) || growth.Walkable(player.GetC()))
        {
            gameObject.layer = LayerMask.NameToLayer("Terrain");
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("Inactive");
        }
        float r = rotate.ActiveLevel(player.GetB());
        if (r > 0f)
        {
            // animate it:
            body.isKinematic = false;
            // Mathf.Lerp clamps r to 0..1, so r = 1 gives 2^0 = 1 and r = 0.5 gives 2^50. Values
            // near zero leave the body far too heavy and damped to move.
            body.angularDrag = Mathf.Pow(2f, Mathf.Lerp(100f, 0f, r));
            body.mass = Mathf.Pow(2f, Mathf.Lerp(100f, 0f, r));
        }
        else
        {
            body.isKinematic = true;
        }

        float g = growth.ActiveLevel(player.GetC());
        if (g > 0f)
        {
            transform.localScale = Vector2.Lerp(originalScale, growthTarget, g);
        }
        else
        {
            transform.localScale = originalScale;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (!col.rigidbody)
        {
            return;
        }
        float boost = bouncy.ActiveLevel(player.GetA());
        boost = boost * maxBounceBoost;
        Vector2 currentVelocity = col.rigidbody.velocity;
        Vector2 boostedVelocity = currentVelocity * (1f + boost);
        // Example: a level of 0.5 with maxBounceBoost 5 multiplies velocity by 3.5, turning a
        // speed of 6 into 21, which is capped at 15. A body already moving at 15 or faster keeps
        // the full, uncapped boost.
        if (currentVelocity.magnitude < maxBoostMagnitude && boostedVelocity.magnitude > maxBoostMagnitude)
        {
            boostedVelocity = boostedVelocity.normalized * maxBoostMagnitude;
        }
        col.rigidbody.velocity = boostedVelocity;
    }
}
