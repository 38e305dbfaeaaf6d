/*
 * Keeps a static name-keyed table of spell definitions that can only be created through Regist.
 * Get registers a default entry for an unknown name, so a lookup always returns a Magic.
 */
using System;
using System.Collections.Generic;

public class Magic
{
  Magic()
  {
    // Regist()から !!!!
  }

  public static Boolean Exist(string name)
  {
    return DB.ContainsKey(name);
  }
  public static Magic Get(string name)
  {
    if (DB.ContainsKey(name) == false)
    {
      // The default entry has level 0 and value 0.
      Regist(0, Attribute.無, MagicColor.白, name, 0);
    }
    return DB[name];
  }
  public static void Regist(int level, Attribute attribute, MagicColor color, string name, int value, params object[] args)
  {
    Magic magic = new Magic();
    magic.name = name;
    magic.value = value;
    magic.color = color;
    magic.level = level;
    magic.attribute = attribute;


    // Only Status arguments are accepted, and a later Status replaces an earlier one. Any other
    // type throws before the spell is stored.
    foreach (object o in args)
    {
      Type t = o.GetType();

      if (t == typeof(Status))
      {
        magic.status = (Status)o;
      }
      else
      {
        throw new Exception("定義エラー; 魔法登録のargs");
      }
    }
    // Add throws ArgumentException on a duplicate name, so each name can be registered once.
    DB.Add(magic.name, magic);
  }
  public static Dictionary<string, Magic> DB = new Dictionary<string, Magic>();

  public MagicColor color;
  public Attribute attribute;
  public string name;
  public int level;
  public int magicPower;
  public int value;
  public Status status;
}
