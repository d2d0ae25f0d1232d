/*
 * Stores itself in a static field. ShowLight reveals the diamond glow and repeatedly fades it to
 * transparent over two seconds.
 */
using UnityEngine;
using DG.Tweening;
public class NecklaceLayer : MonoBehaviour
{
    public GameObject diamondlight;
    public static NecklaceLayer _instance;
    private void Start()
    {
        _instance = this;
    }
    public void ShowLight()
    {
        diamondlight.SetActive(true);
        diamondlight.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), 2).SetLoops(100);
    }
}
