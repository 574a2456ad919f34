/*
 * Converts between hex colour strings and Unity Colors. FromHex reads two hex digits per channel
 * from a 6- or 8-character string with no leading '#', and turns each pair into 0–1 through
 * HexToInt. RGBToHex rounds each channel to 0–255, splits it into two digits through GetHex, and
 * drops alpha.
 */
using UnityEngine;

public static class Color_Extensions
{
    public static Color FromHex(this string colour)
    {
        // Any other length, including "#FF0000" with its prefix, is logged and yields black.
        if (colour.Length != 6 && colour.Length != 8)
        {
            Debug.LogError("Invalid hex string " + colour);
            return Color.black;
        }

        // The first digit counts sixteens: "FF" gives 15 + 15 × 16 = 255, which becomes 1.0.
        float r = (HexToInt(colour[1]) + HexToInt(colour[0]) * 16) / 255.0f;
        float g = (HexToInt(colour[3]) + HexToInt(colour[2]) * 16) / 255.0f;
        float b = (HexToInt(colour[5]) + HexToInt(colour[4]) * 16) / 255.0f;
        float a = 1.0f;

        // An 8-character string carries alpha in its last pair; otherwise alpha stays fully
        // opaque.
        if(colour.Length == 8)
            a = (HexToInt(colour[7]) + HexToInt(colour[6]) * 16) / 255.0f;

        return new Color { r = r, g = g, b = b, a = a };
    }

    public static string RGBToHex(this Color colour)
    {
        // Channels are expected in 0–1; 0.5 rounds to 128, which splits into digits 8 and 0 to
        // give "80".
        float r = Mathf.Round(colour.r * 255);
        float g = Mathf.Round(colour.g * 255);
        float b = Mathf.Round(colour.b * 255);

        // (number - (number % 16)) / 16
        char hex1 = GetHex (Mathf.FloorToInt(r / 16));
        // number % 16
        char hex2 = GetHex (Mathf.RoundToInt(r % 16));

        // (number - (number % 16)) / 16
        char hex3 = GetHex (Mathf.FloorToInt(g / 16));
        // number % 16
        char hex4 = GetHex (Mathf.RoundToInt(g % 16));

        // (number - (number % 16)) / 16
        char hex5 = GetHex (Mathf.FloorToInt(b / 16));
        // number % 16
        char hex6 = GetHex (Mathf.RoundToInt(b % 16));


        // rounding should be fixing hexes
        return string.Format("{0}{1}{2}{3}{4}{5}",hex1, hex2, hex3, hex4, hex5, hex6);
    }

    private static int HexToInt(char hexChar)
    {
        switch (char.ToUpper(hexChar).ToString())
        {
            case "0":
                return 0;
            case "1":
                return 1;
            case "2":
                return 2;
            case "3":
                return 3;
            case "4":
                return 4;
            case "5":
                return 5;
            case "6":
                return 6;
            case "7":
                return 7;
            case "8":
                return 8;
            case "9":
                return 9;
            case "A":
                return 10;
            case "B":
                return 11;
            case "C":
                return 12;
            case "D":
                return 13;
            case "E":
                return 14;
            case "F":
                return 15;
            default:
                // Unknown characters count as 0 instead of failing, so "GG0000" parses as black.
                Debug.Log("Invalid HEX char " + hexChar);
                return 0;
        }
    }

    private static char GetHex(int d)
    {
        // The index must be 0–15, and it equals the digit's value.
        string hexes = "0123456789ABCDEF";
        return hexes[d];
    }
}
