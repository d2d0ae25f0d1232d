/*
 * Paints each stroke into a temporary canvas and, on release, stamps that canvas onto the main
 * paintCanvas, then clears it. When isDifferent is set, the main canvas also runs in its erase
 * mode during the stroke, with a brush 0.9 times the size of the temporary one. Each press or held
 * frame hides NecklaceDecorationUI's finger hint if one exists.
 */
using UnityEngine;

public class Paint : MonoBehaviour
{
    public RenderTexturePainter paintCanvas;
    public RenderTexturePainter tempPaintCanvas;

    public bool isDifferent = true;

    void Start()
    {
        if (isDifferent)
        {
            paintCanvas.brushScale = tempPaintCanvas.brushScale * 0.9f;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (isDifferent)
            {
                paintCanvas.penMat.SetFloat("_Cutoff", 0.99f);
                paintCanvas.isErase = true;
            }


            if (NecklaceDecorationUI.Instance.finger)
            {
                NecklaceDecorationUI.Instance.finger.gameObject.SetActive(false);
            }

            // During the stroke the temporary canvas uses ordinary source-alpha blending; release
            // switches it to One/Zero.
            tempPaintCanvas.penMat.SetFloat("_Cutoff", 0.99f);
            tempPaintCanvas.canvasMat.SetFloat("_BlendSrc", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            tempPaintCanvas.canvasMat.SetFloat("_BlendDst", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
        }

        if (Input.GetMouseButton(0))
        {
            if (NecklaceDecorationUI.Instance.finger)
            {
                NecklaceDecorationUI.Instance.finger.gameObject.SetActive(false);
            }

            if (isDifferent)
            {
                paintCanvas.Drawing(Input.mousePosition, null, false);
            }

            tempPaintCanvas.Drawing(Input.mousePosition, null, false);
        }

        if (Input.GetMouseButtonUp(0))
        {
            paintCanvas.EndDraw();
            tempPaintCanvas.EndDraw();


            // One/Zero makes the stamp below copy the temporary canvas as it is; isErase is
            // cleared first so the stamp draws rather than erases.
            tempPaintCanvas.canvasMat.SetFloat("_BlendSrc", (int)UnityEngine.Rendering.BlendMode.One);
            tempPaintCanvas.canvasMat.SetFloat("_BlendDst", (int)UnityEngine.Rendering.BlendMode.Zero);

            paintCanvas.isErase = false;
            paintCanvas.ClickDraw(Camera.main.WorldToScreenPoint(tempPaintCanvas.transform.position), Camera.main, paintCanvas.renderTexture, 1, tempPaintCanvas.canvasMat);

            // Cleared after the stamp so the next stroke starts from an empty canvas.
            tempPaintCanvas.ClearCanvas();

        }

    }
}
