/*
 * Registry of character classes: Regist builds a Class from a name, chip number and specs, then
 * stores it in the static DB under that name. Character's constructor reads it back.
 */
using System.Collections.Generic;
using Alnodor;

public class Class
{
  Class(string name, int chip, params ClassSpec[] specs)
  {
    this.Name = name;
    this.Chip = chip;
    this.Mage = false;
    foreach (var spec in specs)
    {
      switch (spec)
      {
      case ClassSpec.Mage:
        this.Mage = true;
        break;
      default: break;
      }
    }
  }

  public static void Regist(string name, int chip,int fight,int good, params ClassSpec[] specs)
  {
    // Dictionary.Add throws ArgumentException on a name that is already registered.
    DB.Add(name, new Class(name, chip, specs));
  }
  public static Dictionary<string, Class> DB = new Dictionary<string, Class>();
  public string Name;
  public int Chip;
  public bool Mage;
}
