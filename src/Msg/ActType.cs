/*
 * Declares ActType, whose one member, am_login, is set to 1.
 */
namespace Msg
{
  public enum ActType
  {
    am_login = 1,
  }
}
