/*
 * Supplies fixed notice texts as plain strings, one static method per notice. Each method only
 * returns string literals joined together, so there is no state, no input and no failure path. The
 * methods can be called in any order and as often as needed, and each call gives the same text.
 */
namespace SpriteEditor;

/// <summary>
/// Notices shown in the About window: the editor's own copyright line and the licences of the
/// libraries it is built on.
/// </summary>
internal static class Licenses {
    /// <summary>
    /// The editor's copyright line, shown under the application name.
    /// </summary>
    public static string GetLicenseDrabenex() {
        // A single line with no trailing newline, so whoever shows it decides how it is spaced
        // against the library notices that follow it.
        return "Copyright (c) Drabenex. All rights reserved.";
    }

    /// <summary>
    /// OpenTK is distributed under the MIT licence.
    /// </summary>
    public static string GetLicenseOpenTK() {
        // The text opens with the library name and a blank line, and its paragraphs are separated
        // by a blank line made of two newlines. Within a paragraph there are no line breaks, so
        // wrapping is left to the display. Each literal piece ends in a space so that words stay
        // apart when the pieces are joined. The last piece has no trailing newline.
        return
            "OpenTK\n" +
            "\n" +
            "The Open Toolkit library license\n" +
            "\n" +
            "Copyright (c) 2006 - 2020 The Open Toolkit library.\n" +
            "\n" +
            "Permission is hereby granted, free of charge, to any person obtaining a copy of " +
            "this software and associated documentation files (the \"Software\"), to deal in " +
            "the Software without restriction, including without limitation the rights to " +
            "use, copy, modify, merge, publish, distribute, sublicense, and/or sell copies of " +
            "the Software, and to permit persons to whom the Software is furnished to do so, " +
            "subject to the following conditions:\n" +
            "\n" +
            "The above copyright notice and this permission notice shall be included in all " +
            "copies or substantial portions of the Software.\n" +
            "\n" +
            "THE SOFTWARE IS PROVIDED \"AS IS\", WITHOUT WARRANTY OF ANY KIND, EXPRESS OR " +
            "IMPLIED, INCLUDING BUT NOT LIMITED TO THE WARRANTIES OF MERCHANTABILITY, FITNESS " +
            "FOR A PARTICULAR PURPOSE AND NONINFRINGEMENT. IN NO EVENT SHALL THE AUTHORS OR " +
            "COPYRIGHT HOLDERS BE LIABLE FOR ANY CLAIM, DAMAGES OR OTHER LIABILITY, WHETHER " +
            "IN AN ACTION OF CONTRACT, TORT OR OTHERWISE, ARISING FROM, OUT OF OR IN " +
            "CONNECTION WITH THE SOFTWARE OR THE USE OR OTHER DEALINGS IN THE SOFTWARE.";
    }

    /// <summary>
    /// OpenEXR is distributed under the 3-clause BSD licence.
    /// </summary>
    public static string GetLicenseOpenEXR() {
        // Laid out like the OpenTK text: a name line, a blank line, then paragraphs split by two
        // newlines. The three numbered conditions are separate paragraphs, so each starts on its
        // own line however the display wraps the longer ones.
        return
            "OpenEXR\n" +
            "\n" +
            "Copyright (c) Contributors to the OpenEXR Project. All rights reserved.\n" +
            "\n" +
            "Redistribution and use in source and binary forms, with or without modification, " +
            "are permitted provided that the following conditions are met:\n" +
            "\n" +
            "1. Redistributions of source code must retain the above copyright notice, this " +
            "list of conditions and the following disclaimer.\n" +
            "\n" +
            "2. Redistributions in binary form must reproduce the above copyright notice, this " +
            "list of conditions and the following disclaimer in the documentation and/or " +
            "other materials provided with the distribution.\n" +
            "\n" +
            "3. Neither the name of the copyright holder nor the names of its contributors may " +
            "be used to endorse or promote products derived from this software without " +
            "specific prior written permission.\n" +
            "\n" +
            "THIS SOFTWARE IS PROVIDED BY THE COPYRIGHT HOLDERS AND CONTRIBUTORS \"AS IS\" AND " +
            "ANY EXPRESS OR IMPLIED WARRANTIES, INCLUDING, BUT NOT LIMITED TO, THE IMPLIED " +
            "WARRANTIES OF MERCHANTABILITY AND FITNESS FOR A PARTICULAR PURPOSE ARE " +
            "DISCLAIMED. IN NO EVENT SHALL THE COPYRIGHT HOLDER OR CONTRIBUTORS BE LIABLE FOR " +
            "ANY DIRECT, INDIRECT, INCIDENTAL, SPECIAL, EXEMPLARY, OR CONSEQUENTIAL DAMAGES " +
            "(INCLUDING, BUT NOT LIMITED TO, PROCUREMENT OF SUBSTITUTE GOODS OR SERVICES; LOSS " +
            "OF USE, DATA, OR PROFITS; OR BUSINESS INTERRUPTION) HOWEVER CAUSED AND ON ANY " +
            "THEORY OF LIABILITY, WHETHER IN CONTRACT, STRICT LIABILITY, OR TORT (INCLUDING " +
            "NEGLIGENCE OR OTHERWISE) ARISING IN ANY WAY OUT OF THE USE OF THIS SOFTWARE, EVEN " +
            "IF ADVISED OF THE POSSIBILITY OF SUCH DAMAGE.";
    }
}
