/*
 * Static helpers that parse hex colour text and read the current Unix time in whole seconds.
 */
using UnityEngine;

public class Help {

    public static Color ParseColor(string text, int offset,float alpha)
    {
        // Reads six hex digits starting at offset as red, green and blue pairs, shifting the high
        // digit left four bits. For "FF8000" at offset 0 this gives 255, 128 and 0, a colour of
        // (1, 0.502, 0, alpha). The string needs at least offset + 6 characters.
        int red = (HexToDecimal(text[offset]) << 4) | HexToDecimal(text[offset + 1]);
        int green = (HexToDecimal(text[offset + 2]) << 4) | HexToDecimal(text[offset + 3]);
        int blue = (HexToDecimal(text[offset + 4]) << 4) | HexToDecimal(text[offset + 5]);
        float scale = 0.003921569f;//1/255
        return new Color(scale * red, scale * green, scale * blue, alpha);
    }

    /// <summary>
    /// Maps one hex digit, in either case, to its value from 0 to 15.
    /// </summary>
    public static int HexToDecimal(char ch)
    {
        switch (ch)
        {
            case '0':
                return 0;

            case '1':
                return 1;

            case '2':
                return 2;

            case '3':
                return 3;

            case '4':
                return 4;

            case '5':
                return 5;

            case '6':
                return 6;

            case '7':
                return 7;

            case '8':
                return 8;

            case '9':
                return 9;

            case 'A':
            case 'a':
                return 10;

            case 'B':
            case 'b':
                return 11;

            case 'C':
            case 'c':
                return 12;

            case 'D':
            case 'd':
                return 13;

            case 'E':
            case 'e':
                return 14;

            case 'F':
            case 'f':
                return 15;
        }
        return 15;
    }

    public static int GetNowTime()
    {
        // Seconds since the Unix epoch: the tick difference is divided by ticks per second and
        // truncated toward zero.
        System.DateTime dateTime = new System.DateTime(1970, 1, 1);
        return (int)((System.DateTime.UtcNow.Ticks - dateTime.Ticks) / System.TimeSpan.TicksPerSecond);
    }

}
