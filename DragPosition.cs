/*
 * Lets the mouse drag this object in the plane at its current screen depth, tinting it blue while
 * hovered and restoring the colour read in Start when the cursor leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragPosition : MonoBehaviour

{
    Color originalColor;

    Color mouseOverColor = Color.blue;

    void Start()
    {

        originalColor = GetComponent<Renderer>().sharedMaterial.color;
        

    }
    void OnMouseEnter()
    {
        GetComponent<Renderer>().material.color = mouseOverColor;
    }
    void OnMouseExit()
    {
        GetComponent<Renderer>().material.color = originalColor;
    }
    IEnumerator OnMouseDown()
    {
        Vector3 screenSpace = Camera.main.WorldToScreenPoint(transform.position);
        // The grab offset keeps the clicked point under the cursor: with the object at x 0 and the
        // click at x 0.2, offset x is -0.2, so the object does not jump.
        Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));

        while (Input.GetMouseButton(0))
        {
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
            Vector3 curPositon = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
            print("偏移量是多少：   " + offset);

            transform.position = curPositon;
            // Moves once per physics step while the left button stays held.
            yield return new WaitForFixedUpdate();
        }
    }
}
