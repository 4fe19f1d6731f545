/*
 * Places a hint arrow at a given position and rotation, then pulses its size for as long as the
 * object exists. Init sets x and y while keeping z, sets the z rotation, records the current x
 * scale as the base size and starts ScaleUp. ScaleUp and ScaleDown call each other by name through
 * iTween's "oncomplete", so the arrow grows to 1.5 times its base size and shrinks back in
 * half-second tweens.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TutorialPointer : MonoBehaviour
{
    protected int id;
    public Transform trans;
    public float startSize;

    public TutorialPointer()
    {
    }

    public virtual void Awake()
    {
        trans = transform;
    }

    public virtual void Start()
    {
    }

    public virtual void Init(Vector3 pos, float rotate, float size)
    {
        // Sets the scale before delegating so the other Init reads it as the base size; the z of
        // pos is dropped.
        trans.localScale = new Vector3(size, size, size);
        Init((Vector2)pos, rotate);
    }

    public virtual void Init(Vector2 pos, float rotate)
    {
        Vector3 position = trans.position;
        position.x = pos.x;
        trans.position = position;

        position = trans.position;
        position.y = pos.y;
        trans.position = position;

        Vector3 angles = trans.eulerAngles;
        angles.z = rotate;
        trans.eulerAngles = angles;

        startSize = trans.localScale.x;
        ScaleUp();
    }

    public virtual void ScaleUp()
    {
        Hashtable args = new Hashtable();
        // With a base size of 2 the arrow grows to 3 on x and y, and the z scale is left
        // unchanged.
        args.Add("scale", new Vector3(startSize * 1.5f, startSize * 1.5f, trans.localScale.z));
        args.Add("time", 0.5f);
        args.Add("oncomplete", "ScaleDown");
        args.Add("easetype", "easeInOutSine");
        iTween.ScaleTo(gameObject, args);    
    }

    public virtual void ScaleDown()
    {
        Hashtable args = new Hashtable();
        args.Add("scale", new Vector3(startSize, startSize, trans.localScale.z));
        args.Add("time", 0.5f);
        args.Add("oncomplete", "ScaleUp");
        args.Add("easetype", "easeOutSine");
        iTween.ScaleTo(gameObject, args);
    }

    public virtual void Main()
    {
    }

}
