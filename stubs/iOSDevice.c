/* Stand-in for the iOS device: the native getSignalStrengthC that the game links into the app
   ("__Internal"). Stubs.csproj builds it into lib__Internal.so, found beside the program. */
int getSignalStrengthC(void)
{
    return 3;
}
