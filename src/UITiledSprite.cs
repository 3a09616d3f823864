/*
 * NGUI sliced sprite that always reports its type as Tiled, in edit mode as well as at runtime.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
    public override Type type
    {
        get
        {
            return UISprite.Type.Tiled;
        }
    }
}
