/*
 * Pressing on this object ramps up a slider and a speed text; releasing starts a slower loop that
 * ramps both down. Both loops are coroutines started and stopped by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Race : MonoBehaviour,IPointerUpHandler,IPointerDownHandler
{
    public Slider RaceBrakeSlider;
    public Text SpeedText;
    int speed;
    public void OnPointerDown(PointerEventData data)
    {
        // This check runs only at press time, so a running acceleration keeps climbing past 40
        // until release.
        if(RaceBrakeSlider.value <= 40)
        {

        
            StopCoroutine("Brake");
        StartCoroutine("Acceleration");
        }
    }
    public void OnPointerUp(PointerEventData data)
    {

        StopCoroutine("Acceleration");
        StopCoroutine("Brake");
        StartCoroutine("Brake");
    }
      IEnumerator Acceleration()
    {
        while(true)
        {
            RaceBrakeSlider.value += 1;
            // The speed shown is four times the slider value, e.g. slider 12 gives 48.
            SpeedText.text = (RaceBrakeSlider.value *4).ToString();
            yield return new WaitForSeconds(0.1f);
        }
    }
     IEnumerator Brake()
    {
        while(true)
        {
            RaceBrakeSlider.value -= 1;
            // The speed is read back from the text, then lowered by 4 every half second.
            speed = int.Parse(SpeedText.text);
            if (RaceBrakeSlider.value == 0)
            {
                SpeedText.text = RaceBrakeSlider.value.ToString();
            }
            else
            {
                SpeedText.text = (speed-4).ToString();
            }
             yield return new WaitForSeconds(0.5f);
        }
    }
}
