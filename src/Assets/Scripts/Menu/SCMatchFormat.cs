// The namespace MenuSystemController names; none of its types are used by the scripts here.
namespace SCMatchFormat
{
}
