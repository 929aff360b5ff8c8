/*
 * Skill bullet that bobs vertically inside the camera view for six seconds and then explodes. On
 * enable its four extra guns start hidden. Gun3 and Gun4 appear after timeDelayTurn2 seconds, and
 * Gun5 and Gun6 after a further timeDelayTurn3. Trigger contacts are ignored.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using DigitalRuby.LightningBolt;
using UnityEngine;
using SkyGameKit;

public class BulletBehaviorSu34Skill : BulletBehavior
{
    public GameObject Gun3;
    public GameObject Gun4;
    public GameObject Gun5;
    public GameObject Gun6;
    private Vector3 bottomLeft;
    private Vector3 topRight;
    private Vector2 newPosition;
    public float duration = 6f;
    public float timeDelayTurn2 = 1.5f;
    public float timeDelayTurn3 = 1.5f;
    public float speed = 2f;

    private bool directV = true;
    protected override void OnEnable()
    {
        base.OnEnable();
        this.Gun3.SetActive(false);
        this.Gun4.SetActive(false);
        this.Gun5.SetActive(false);
        this.Gun6.SetActive(false);
        this.Delay(timeDelayTurn2, () => {
            this.Gun3.SetActive(true);
            this.Gun4.SetActive(true);
            this.Delay(timeDelayTurn3, () => {
                this.Gun5.SetActive(true);
                this.Gun6.SetActive(true);
            });
        });
        // duration is forced to 6 on every enable, so a different inspector value is replaced
        // before the bullet moves.
        this.duration = 6;
        this.directV = true;
    }

    void Start()
    {
        // The corners are taken once in Start, so the bounds do not follow later camera moves.
        bottomLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, Camera.main.nearClipPlane));
        topRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Camera.main.nearClipPlane));
    }

    public override void UpdateBullet(float deltaTime)
    {
        base.UpdateBullet(deltaTime);
        duration -= deltaTime;
        if (duration > 0)
        {
            // Going outside on any side flips the vertical direction; if one step does not bring
            // the bullet back inside, it flips again on the next update.
            if (transform.position.x > topRight.x || transform.position.y > topRight.y || transform.position.x < bottomLeft.x || transform.position.y < bottomLeft.y)
            {
                directV = !directV;
            }

            // Uses Time.deltaTime rather than the deltaTime argument; at speed 2 and 60 fps, each
            // update moves about 0.033 units.
            transform.position += (directV ? 1 : -1) * Vector3.up * speed * Time.deltaTime;
        }
        else
        {
            // Explosion is called on each update once the time has run out.
            Explosion();
        }
    }

    protected override void OnTriggerEnter2D(Collider2D col) { }
}
