/* Stand-in for wininet.dll's InternetSetOption, where Windows is not. On Windows the calls that
 * NetworkHelper makes only tell Internet Explorer to reload its proxy settings; there is no
 * Internet Explorer here, so nothing is to be reloaded and the call succeeds. */
int InternetSetOption(void *internet, unsigned int option, void *buffer, unsigned int length)
{
    (void)internet; (void)option; (void)buffer; (void)length;
    return 1;
}
