using UnityEngine;

public class PlateformGenerator : MonoBehaviour
{
    public GameObject Plateform;
    public Transform GenPoint;

    public float Distance; //Distance between plateform

    // Update is called once per frame
    void Update()
    {
        // At most one platform per frame. Each step rises by collider height plus Distance, e.g.
        // 0.5 + 3 = 3.5 units.
        if (transform.position.y < GenPoint.position.y) // if plateform's position less than camera its again new position 
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + Plateform.GetComponent<BoxCollider2D>().size.y + Distance, transform.position.z);
            Instantiate(Plateform, transform.position, Quaternion.identity);
        }

    }
}
