/*
 * Rows of the leaderboards as the game's web service sends them.
 */
using System;

[Serializable]
public class ListTopUser
{
    public string index;
    public string country;
    public string cash;
    public string user_name;
    public string facebook_id;
    public string level;
    public string tree;
}

[Serializable]
public class ListTopIAP
{
    public string index;
    public string country;
    public string cash;
    public string user_name;
    public string facebook_id;
}
