/*
 * A sprite that holds a frame name and a tint colour, which actions animate. runAction starts an
 * action's coroutine on the sprite. Begin captures the start value, then Step gets the progress
 * fraction from 0 to 1 over the action's duration in frame time. CGMSequence chains actions inside
 * one coroutine, while ScaleTo and TintTo interpolate linearly.
 */
using System.Collections;
using UnityEngine;

public class CGMSprite : MonoBehaviour
{
    public Color color = Color.white;
    /// <summary>
    /// Only records the name; nothing here draws it.
    /// </summary>
    public string frame;

    public virtual void displayFrame(string frameName)
    {
        frame = frameName;
    }

    public virtual void runAction(CGMAction action)
    {
        // The coroutine runs on this sprite's MonoBehaviour, so it stops if the sprite's object is
        // deactivated or destroyed.
        StartCoroutine(action.Run(this));
    }
}

public class CGMAction
{
    public float duration;

    public virtual IEnumerator Run(CGMSprite sprite)
    {
        Begin(sprite);
        // With a duration of 0.5 and frames of 0.2, Step gets 0, 0.4 and 0.8, then 1. With a
        // duration of 0 the loop is skipped, so there is no division by zero. The small margin
        // keeps float drift from adding one more pass just below the end.
        for (float t = 0; t < duration - 0.0001f; t += Time.deltaTime)
        {
            Step(sprite, t / duration);
            yield return null;
        }
        // Always ends exactly on the target, however the frame times fell.
        Step(sprite, 1);
    }

    public virtual void Begin(CGMSprite sprite) { }
    public virtual void Step(CGMSprite sprite, float t) { }
}

public class CGMSequence : CGMAction
{
    public CGMAction[] actions;

    public CGMSequence(params CGMAction[] actions)
    {
        this.actions = actions;
    }

    public override IEnumerator Run(CGMSprite sprite)
    {
        foreach (CGMAction action in actions)
        {
            // Runs each child inline and passes on its yields. The next child's Begin happens only
            // when its turn comes, so it captures the value the previous child left.
            IEnumerator run = action.Run(sprite);
            while (run.MoveNext()) yield return run.Current;
        }
    }
}

public class CGMScaleTo : CGMAction
{
    public float scale;
    protected Vector3 from;

    public CGMScaleTo(float time, float scale)
    {
        duration = time;
        this.scale = scale;
    }

    public override void Begin(CGMSprite sprite) { from = sprite.transform.localScale; }

    public override void Step(CGMSprite sprite, float t)
    {
        // z keeps its start value. For example, from (1,1,1) with scale 2 at t 0.5 gives
        // (1.5,1.5,1).
        sprite.transform.localScale = from + (new Vector3(scale, scale, from.z) - from) * t;
    }
}

public class CGMTintTo : CGMAction
{
    public Color to;
    protected Color from;

    public CGMTintTo(float time, Color color)
    {
        duration = time;
        to = color;
    }

    public override void Begin(CGMSprite sprite) { from = sprite.color; }

    public override void Step(CGMSprite sprite, float t)
    {
        // color is a field, not a property, so each channel can be written in place on the sprite.
        sprite.color.r = from.r + (to.r - from.r) * t;
        sprite.color.g = from.g + (to.g - from.g) * t;
        sprite.color.b = from.b + (to.b - from.b) * t;
        sprite.color.a = from.a + (to.a - from.a) * t;
    }
}
