namespace EPM
{
}
