// Stand-in for the RenderTexturePainter paint component: nothing is rendered; it keeps the points
// it is given (strokes from Drawing, stamps from ClickDraw) so a test can read them. Its materials
// exist from the start, and the canvas material shows its render texture.
// Own plain code written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public class RenderTexturePainter : MonoBehaviour
{
    public Color penColor = Color.white;
    public float brushScale = 1f;
    public float canvasAlpha = 1f;
    public bool isErase;
    public Texture sourceTexture;
    public Texture maskTexture;
    public Material penMat;
    public Material canvasMat;
    public RenderTexture renderTexture;

    public List<Vector3> strokes = new List<Vector3>();
    public List<Vector3> stamps = new List<Vector3>();

    public RenderTexturePainter()
    {
        penMat = new Material(Shader.Find("Painter/Pen"));
        canvasMat = new Material(Shader.Find("Painter/Canvas"));
        renderTexture = new RenderTexture(512, 512, 0);
        canvasMat.mainTexture = renderTexture;
    }

    public void Drawing(Vector3 screenPos, Camera camera = null, bool drawOutside = false)
    {
        strokes.Add(screenPos);
    }

    // Ends the current stroke; nothing to keep.
    public void EndDraw()
    {
    }

    public void ClickDraw(Vector3 screenPos, Camera camera, Texture pen, float scale, Material drawMat)
    {
        stamps.Add(screenPos);
    }

    public void ClearCanvas()
    {
        strokes.Clear();
        stamps.Clear();
    }
}
