/*
 * Destroys its object once it falls below the scene object named "Destroyer", which must exist
 * when Awake runs.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    private Transform DestroyerObject;
    private void Awake()
    {
        DestroyerObject = GameObject.Find("Destroyer").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y < DestroyerObject.transform.position.y)
        {
            Destroy(gameObject);
        }
    }
}
