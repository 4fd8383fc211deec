using UnityEngine;
using UnityEngine.UI;
using Mono.Csv;

public class GameModeInfo : MonoBehaviour
{
    /// <summary>
    /// Start and Update are empty, so this component adds no behaviour.
    /// </summary>
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
