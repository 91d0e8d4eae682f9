using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour
{
  
    Material mat;
    Sequence seq;
    void Start()
    {
        // Reading .material gives this renderer its own material instance, so other doors are not
        // recolored.
        mat=GetComponent<Renderer>().material;

        seq= DOTween.Sequence();
        seq.Append(mat.DOColor(Color.red*0.5f,0.3f));
        seq.Append(mat.DOColor(Color.green*0.5f,0.3f));
        seq.Append(mat.DOColor(Color.yellow*0.5f,0.3f));
        // -1 loops forever, cycling red, green and yellow at half brightness, 0.3 seconds each.
        seq.SetLoops(-1).SetEase(Ease.Linear);
        
    }

    void OnDestroy()
    {
        // The endless sequence and the material instance outlive the door unless released here.
        seq.Kill();
        Destroy(mat);
    }
    
}
