using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds nothing. All of its behaviour comes from CollisionTriggerTool.
/// </summary>
public class ColorPaintTool : CollisionTriggerTool
{	
}
