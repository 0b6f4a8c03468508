/*
 * Sets a UI slider's value and maximum from integer fuel amounts.
 */
using UnityEngine;
using UnityEngine.UI;
public class FuelMannager : MonoBehaviour
{
    public Slider slide;
    public void setSlide(int fuel)
    {
        slide.value = fuel;
    }
     public void setMaxFuel(int amount){
         slide.maxValue = amount;
     }
}
