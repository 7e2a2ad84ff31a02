// A small working replacement for the iTween plug-in, not iTween itself: Hash, and RotateBy (whole
// turns about y) and MoveBy (units along y), each spread evenly over iTween's default time of 1 s.
// Easing curves are not drawn.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private float amount, elapsed;
    private bool rotate;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, args, true);

    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, false);

    private static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        var tween = target.AddComponent<iTween>();
        tween.amount = Convert.ToSingle(args["y"]);
        tween.rotate = rotate;
    }

    private void Update()
    {
        var step = Math.Min(Time.deltaTime, 1 - elapsed);
        elapsed += step;
        if (rotate)
        {
            transform.localRotation = transform.localRotation * Quaternion.AngleAxis(amount * 360 * step, new Vector3(0, 1, 0));
        }
        else
        {
            transform.position = transform.position + transform.rotation * new Vector3(0, amount * step, 0);
        }
    }
}
