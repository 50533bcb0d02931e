// Stand-in for the maker's file-transfer client library (namespaces FTapi and FileUpload), which
// no registry serves; the upload job fills it.
namespace FTapi
{
}

namespace FileUpload
{
}
