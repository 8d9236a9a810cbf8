namespace Utils
{
}
