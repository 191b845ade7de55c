namespace IXTELIXNetworking
{
}
