/*
 * Maps the three en_Colors values to fixed colours built once in the static constructor from 0 to
 * 255 components divided by 255. All three have alpha 0, and any value outside the three falls
 * back to green.
 */
using UnityEngine;

public static class Colors 
{
    public enum en_Colors
    {
        RED,
        BLUE,
        GREEN,
    }

    private static Color _red;
    private static Color _green;
    private static Color _blue;

    static Colors()
    {
        _red = new Color(240 / 255f, 49 / 255f, 26 / 255f, 0f);

        _green = new Color(125 / 255f, 248 / 255f, 95 / 255f, 0f);

        _blue = new Color(26 / 255f, 178 / 255f, 240 / 255f, 0f);
    }
    
    public static Color GetColor (en_Colors color)
    {
        switch (color)
        {
            case en_Colors.GREEN:
                return _green;
               
            case en_Colors.RED:
                return _red;
              
            case en_Colors.BLUE:
                return _blue;
             
            default:
                return _green;
            
        }
    }
}
