/*
 * Removes the door when an object on the ItemKeys layer hits it, and destroys that key.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    private Collider2D coll;
    public bool open;

    // Start is called before the first frame update
    void Start()
    {
        coll = gameObject.GetComponent<Collider2D>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("ItemKeys"))
        {
            // Deactivating turns off the whole door object, its collider included.
            gameObject.SetActive(false);
            Destroy(collision.gameObject);
        }
    }
}
