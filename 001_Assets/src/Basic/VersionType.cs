// Kind of build (protocol: 0 develop, 1 test, 2 release, 3 review).
public enum VersionType
{
    develop,
    test,
    release,
    review,
}
