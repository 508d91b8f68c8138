/*
 * Shows three arrow objects one after another on a repeating 2-second cycle. Four coroutines each
 * wait 0.5 s, change arrow visibility and start the next one, so the chain keeps looping until the
 * component's coroutines stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowControl : MonoBehaviour
{
    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject arrow3;
  
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(arr1());
    }
   
    private IEnumerator arr1()
    {
        yield return new WaitForSeconds(0.5f);
        arrow1.SetActive(true);
        StartCoroutine(arr2());
    }
    private IEnumerator arr2()
    {
        yield return new WaitForSeconds(0.5f);
        arrow2.SetActive(true);
        StartCoroutine(arr3());
    }
    private IEnumerator arr3()
    {
        yield return new WaitForSeconds(0.5f);
        arrow3.SetActive(true);
        StartCoroutine(end());
    }
    /// <summary>
    /// After the third arrow has shown for 0.5 s, this hides all three so the next pass starts
    /// empty.
    /// </summary>
    private IEnumerator end()
    {
        yield return new WaitForSeconds(0.5f);
        arrow1.SetActive(false);
        arrow2.SetActive(false);
        arrow3.SetActive(false);
        StartCoroutine(arr1());
    }
}
