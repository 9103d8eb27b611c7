/*
 * Base behaviour for items dragged out of an inventory into the world. OnDrag puts the item under
 * the pointer, shows it and starts the drag. While dragging, each frame pulls its rigidbody toward
 * the pointer and tints it red if it overlaps anything on the layer mask. OnDrop either leaves the
 * item in place with zeroed velocity or hides it again, and the next collision after a kept drop
 * allows the granny to flip.
 */
using UnityEngine;


public class InventoryItemBase : MonoBehaviour, IInventoryItem
{
    public Sprite _Image;

    public bool _Dragging;
    public bool _Flip;


    public bool _GrannyCanFlipOnCollision;

    /// <summary>
    /// Set by a kept drop and cleared by the next collision.
    /// </summary>
    bool dropping;

    private RaycastHit2D hit;

    /// <summary>
    /// Ray distance captured when the drag starts; the follow target is the point this far along
    /// each new pointer ray.
    /// </summary>
    float length;

    public LayerMask layerMask = -1;

    float speed = 100f;

    float maxSpeed = 70f;

    ContactFilter2D contactFilter = new ContactFilter2D();

    public virtual string Name { get { return "_base item_"; } }
    public Sprite Image { get { return _Image; } }
    public bool Dragging { get { return _Dragging; } }
    public bool Flip { get { return _Flip; } }
    public bool GrannyCanFlipOnCollision { get { return _GrannyCanFlipOnCollision; } }

    void Start()
    {
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (dropping && GrannyCanFlipOnCollision == false)
        {
            _GrannyCanFlipOnCollision = true;
            dropping = false;
        }
    }

    void Update()
    {
        this.UpdateMethod();
    }

    public virtual void UpdateMethod()
    {

        if (_Dragging)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Velocity is the gap to the target times 100, capped at 70: a gap of 0.5 gives 50,
            // while a gap of 2 would give 200 and is scaled down to 70.
            Vector3 v = (ray.GetPoint(this.length) - this.gameObject.transform.position) * speed;
            if (v.magnitude > maxSpeed)
            {
                v *= maxSpeed / v.magnitude;
            }
            this.gameObject.GetComponent<Rigidbody2D>().velocity = v;
        }

        if (_Dragging)
        {
            ChangeColor();
        }
    }

    public void ChangeColor()
    {
        bool collision = HasCollision();

        if (collision)
        {
            this.gameObject.GetComponent<SpriteRenderer>().material.color = Color.red;
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().material.color = Color.white;
        }
    }

    public bool HasCollision()
    {
        Collider2D collider = this.gameObject.GetComponent<Collider2D>();
        if (collider != null)
        {
            // The collider is enabled only for this query and is left disabled afterwards,
            // whatever its state before.
            collider.isTrigger = true;
            collider.enabled = true;

            // At most 10 overlaps are stored; only zero versus nonzero matters.
            Collider2D[] results = new Collider2D[10];
            contactFilter.SetDepth(-1f, 1f);
            contactFilter.SetLayerMask(layerMask);
            int count = collider.OverlapCollider(contactFilter, results);

            collider.isTrigger = false;
            collider.enabled = false;

            if (count == 0)
            {
                return false;
            }
            return true;
        }
        // An item with no collider counts as colliding, so it is tinted red.
        return true;
    }

    public virtual void OnAdded()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void OnDrag()
    {
        if (this.Flip)
        {
            Vector3 scale = this.gameObject.transform.localScale;
            // Forces a negative x scale, so the sprite mirrors the same way however often it is
            // dragged.
            scale.x = Mathf.Abs(scale.x) * -1;
            this.gameObject.transform.localScale = scale;
        }

        this.gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        this.gameObject.SetActive(true);

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        hit = Physics2D.Raycast(ray.origin, ray.direction);
        this.length = hit.distance;

        _Dragging = true;
    }

    public virtual void OnDrop(bool shouldDrop)
    {
        this._Dragging = false;

        this.gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        this.gameObject.GetComponent<SpriteRenderer>().material.color = Color.white;
        if (shouldDrop)
        {
            this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            dropping = true;
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
