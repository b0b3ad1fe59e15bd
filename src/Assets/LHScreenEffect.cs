/*
 * When a stage is won, picks a random background material and fades its _Color alpha from 0 to 1
 * over about a second in a coroutine. Reset makes it transparent white again, and clearing
 * IsActive ends a running fade.
 */
using UnityEngine;
using System.Collections;
public class LHScreenEffect : MonoBehaviour 
{
    public GameObject BGObject;
    public Material   BGMaterialForAlpha;
    public Color      BGColor;

    public bool       IsActive;

    public Material[] BGMaterials;


    void Awake()
    {
        BGObject.SetActive(true);
        IsActive = false;
    }
    //--------------------------------------------------------
    public void GameClear()
    {
        // The integer Random.Range excludes its max, so any index from 0 to Length-1 can be
        // chosen; the array needs at least one material.
        int randomIndex = Random.Range(0, BGMaterials.Length);
        BGMaterialForAlpha = BGMaterials[randomIndex];
        BGObject.GetComponent<MeshRenderer>().material = BGMaterialForAlpha;

        IsActive = true;
        StartCoroutine(OnGameClear());
    }
    public void Reset()
    {
        Debug.Log("Screen Effect Reset\n");
        IsActive = false;
        BGColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        // After a win this targets the material chosen then, since GameClear replaced
        // BGMaterialForAlpha.
        BGMaterialForAlpha.SetColor("_Color", BGColor);
    }
    //--------------------------------------------------------
    IEnumerator OnGameClear()
    {
        float _startTime = Time.time;
        float _colorValue = 0.0f;

        // The loop runs 1.5 s but alpha caps at 1 after 1 s: at 0.4 s alpha is 0.4, and for the
        // last half second it holds at 1.
        while (IsActive && (1.5f > (Time.time - _startTime)))
        {
            _colorValue = Mathf.Min(1.0f, Time.time - _startTime);
            
            BGColor.r = 1.0f;
            BGColor.g = 1.0f;
            BGColor.b = 1.0f;
            BGColor.a = _colorValue;
            BGMaterialForAlpha.SetColor("_Color", BGColor);

            yield return null;
        }
        IsActive = false;

        Debug.Log("Light transition complete");
        yield return null;
    }
}
