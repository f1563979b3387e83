/*
 * Plain data holders: a Table keeps title/score entries and per-row total scores, all stored as
 * strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class Table
{
    //table标识，对应表格列
    public List<Infor> table = new List<Infor>();

    //每一行题目的总成绩
    public List<Score> totleScore = new List<Score>();
}

public class Infor
{
    public string title;

    public string score;
}
public class Score
{
    public string totleScore;
}
