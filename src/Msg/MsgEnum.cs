namespace MsgEnum
{
}
