using UnityEngine;


/// <summary>
/// One lesson card in the timetable popup; dropping it on a slot reveals that slot's sprite.
/// </summary>
public class ScheduleItem : CollisionTriggerTool
{
    public ParticleSystem sy;
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            foreach(Collider2D hoverObj in hoverObjs)
            {
                AudioManager.Instance.PlaySoundEffect("Sound/Common/SceduleClick");
                SpriteRenderer ren = hoverObj.GetComponent<SpriteRenderer>();
                ren.enabled = true;
                sy.Play();
                ScheduleWindow.Instance.AddCount();
                m_drag.BackPosition();
                // Hiding the card ends further hovers, and the first slot ends the loop, so each
                // card counts once.
                this.gameObject.SetActive(false);
                break;
            }
            

           
            
        }
    }

    /// <summary>
    /// Left empty so cards show no drop hints.
    /// </summary>
    public override void showIndicators()
    {
        return;
    }
}
