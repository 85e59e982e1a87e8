/*
 * Holds a counter that SomeMethod raises by one, throwing OverflowException past int.MaxValue.
 */
namespace Obfuscation
{
  public class Mark
  {
    internal int counter;

    public void SomeMethod()
    {
      checked { ++this.counter; }
    }
  }
}
