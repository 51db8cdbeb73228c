/*
 * JSON shape of a signed numeric change: a sign word and an amount.
 */
using Newtonsoft.Json;


public class ChangeNumberValue
{
    [JsonProperty("sign")]
    public string sign { get; set; }
    [JsonProperty("shift")]
    public int shift { get; set; }
}
