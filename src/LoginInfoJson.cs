/*
 * Plain data shapes for a login reply: a status code plus a token, several counters and per-level
 * Level results.
 */
using System.Collections.Generic;


public class LoginInfoJson
{
    public int status;
    public data data;
}

public class data
{
    public int ultRespawn;
    public string token;
    public int allLevel;
    public Dictionary<int, Level> levels;
    public int respawnTimes;
    public int highestLevel;
}
