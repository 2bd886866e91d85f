#!/usr/bin/env python3
"""Turns the R.java that Debian's aapt makes from Resources/ into the C# Resource class the code uses
(Resource.Layout.Tabbar): class names and file-based resource names get a capital first letter, ids stay."""
import re, sys
java, out, namespace = sys.argv[1], sys.argv[2], sys.argv[3]
lines = ['// Made at build time from Resources/ by aapt and MakeResource.py.', 'namespace ' + namespace, '{',
         '    public partial class Resource', '    {']
kind = None
for line in open(java):
    m = re.match(r'\s*public static final class (\w+) \{', line)
    if m:
        kind = m.group(1)
        lines += ['        public static class ' + kind[0].upper() + kind[1:], '        {']
        continue
    m = re.match(r'\s*public static final int (\w+)=(0x[0-9a-f]+);', line)
    if m and kind:
        name = m.group(1) if kind == 'id' else m.group(1)[0].upper() + m.group(1)[1:]
        lines.append('            public const int %s = %s;' % (name, m.group(2)))
        continue
    if re.match(r'\s{4}\}', line) and kind:
        lines.append('        }')
        kind = None
lines += ['    }', '}']
open(out, 'w').write('\n'.join(lines) + '\n')
