/*
 * Each frame turns the object so its up axis follows its movement since the last frame; no
 * movement, or a stored zero position, leaves the rotation as it is.
 */
using UnityEngine;

public class moverota : MonoBehaviour
{
    Vector3 lastpos;

    // Update is called once per frame
    void Update()
    {
        look();
        lastpos = transform.position;
    }

    private void look()
    {
        if (lastpos == Vector3.zero || lastpos == transform.position)
            return;
        transform.LookAt(Vector3.forward * 9999 + transform.position, transform.position - lastpos);
        lastpos = transform.position;
    }
}
