namespace Constants
{
}
