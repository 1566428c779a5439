/*
 * Holds a code string and a country string together as one value.
 */
using System;

struct CountryCode
{
    public CountryCode(String code, String country)
    {
        this.code = code;
        this.country = country;
    }
    public string code;
    public string country;
}
