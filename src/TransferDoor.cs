/*
 * Teleports a standing hero, or a split hero piece, to the paired door. The piece's material fades
 * out over 0.5 s, the piece is moved above the other door, and then it fades back in. After the
 * fade-in, movement and the original shader are restored. The static canTransfer flag is shared by
 * all doors, and it stops the arrival trigger at the destination from sending the piece straight
 * back.
 */
using UnityEngine;
using DG.Tweening;

public class TransferDoor : MonoBehaviour
{
    public GameObject anotherDoor;

    private GameObject hero;

    private roll rl;

    public static bool canTransfer;     //防止来回门之间来回穿梭

    AudioSource audio;

    void Start()
    {
        audio = GameObject.Find("TransferDoorSound").GetComponent<AudioSource>();
        hero = GameObject.Find("Hero");
        rl = hero.GetComponent<roll>();
        // Every door's Start sets the shared flag to true, so each level begins ready to transfer.
        canTransfer = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (canTransfer)
        {
            // A hero that is lying down is ignored. It also leaves the flag untouched, because the
            // else branch only handles sepHero.
            if (other.tag == "hero" && rl.con == roll.condition.stand)
            {
                audio.Play();
                TransferHero();
            }
            else if (other.tag == "sepHero")
            {
                audio.Play();
                TransferSepHero(other.gameObject);
            }
        }
        else
        {
            // The destination door's entry is the one that is blocked. That entry re-arms the
            // flag, so the next entry into any door transfers again.
            canTransfer = true;
        }
    }

    void TransferHero()
    {
        rl.canMove = false;
        canTransfer = false;
        var material = hero.GetComponentInChildren<MeshRenderer>().material;
        string originalShaderName = material.shader.name;
        // A transparent shader is swapped in so that the alpha fade shows. The original shader is
        // saved by name and looked up again after the fade-in.
        material.shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        material.DOFade(0, .5f).OnComplete(() =>
        {
            // The whole hero is placed 2.25 units above the door, and a single piece is placed
            // 1.25 units above it.
            hero.transform.position = anotherDoor.transform.position + new Vector3(0, 2.25f, 0);
            material.DOFade(1, .5f).OnComplete(() =>
            {
                rl.canMove = true;
                material.shader = Shader.Find(originalShaderName);
            });
        });
    }

    void TransferSepHero(GameObject sephero)
    {
        var shr = sephero.GetComponent<sepHeroRoll>();
        shr.canMove = false;
        canTransfer = false;
        var material = sephero.GetComponentInChildren<MeshRenderer>().material;
        string originalShaderName = material.shader.name;
        material.shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        material.DOFade(0, .5f).OnComplete(() =>
        {
            sephero.transform.position = anotherDoor.transform.position + new Vector3(0, 1.25f, 0);
            material.DOFade(1, .5f).OnComplete(() =>
            {
                shr.canMove = true;
                material.shader = Shader.Find(originalShaderName);
            });
        });
    }
}
