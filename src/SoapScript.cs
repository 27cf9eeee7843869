using UnityEngine;

public class SoapScript : MonoBehaviour
{
    private bool isSoakedWithWater;
    private InventoryScript inventory;

    private Color soakedColor = new Color(0.5f, 0.5f, 1f, 1f);

    // Leiame obejkti, kelles asuvad inventory funktsioonid.
    void Start ()
    {
        inventory = GameObject.Find("Main Camera").GetComponent<InventoryScript>();
    }

    // Kui Soap object j6uab vette siis muudab oma v22rust.
    void OnTriggerEnter2D(Collider2D col)
    {
        // Once soaked, the soap stays soaked for good. The face only counts as washed if the sink
        // was touched first.
        if (col.tag.Equals("Sink"))
            isSoakedWithWater = true;

        if (col.name.Equals("Face") && isSoakedWithWater)
        {
            inventory.IsFaceWashed = true;
            
            // Deactivating stops any further triggers and updates from this soap.
            gameObject.SetActive(false);
        }
    }

    // Kui soap on vees siis muudab oma v2rvi.
    void Update ()
    {
        // The colour is reapplied every frame while the soap is soaked.
        if (isSoakedWithWater)
            renderer.material.color = soakedColor;
    }
}
