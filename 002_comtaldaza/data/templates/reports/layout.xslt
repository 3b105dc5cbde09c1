<?xml version="1.0" encoding="utf-8"?>
<!-- Report layout: turns the report the program makes of a template into HTML. The program then
     points the stylesheet link at the chosen style and sets the title. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:r="http://www.taldaza.com/dortebex/wizard/report" xmlns:p="http://www.taldaza.com/dortebex/wizard/protocol"
    exclude-result-prefixes="r p">
  <xsl:output method="xml" indent="yes" omit-xml-declaration="yes" />
  <xsl:template match="/">
    <html>
      <head>
        <title>Report</title>
        <link rel="stylesheet" type="text/css" href="style.css" />
      </head>
      <body>
        <xsl:apply-templates select="r:report" />
      </body>
    </html>
  </xsl:template>
  <xsl:template match="r:report">
    <h1><xsl:value-of select="@name" /></h1>
    <xsl:apply-templates select="*" />
  </xsl:template>
  <xsl:template match="r:toc">
    <ul><xsl:for-each select="r:toc-entry">
      <li><xsl:if test="@missing = 'true'"><xsl:attribute name="class">missing</xsl:attribute></xsl:if>
        <xsl:value-of select="@name" /></li>
    </xsl:for-each></ul>
  </xsl:template>
  <xsl:template match="r:option">
    <p><xsl:value-of select="@name" />: <xsl:value-of select="@value" /></p>
  </xsl:template>
  <xsl:template match="r:image">
    <p><img src="{@src}" width="{@width}" height="{@height}" alt="{@ref}" /></p>
  </xsl:template>
  <xsl:template match="r:param">
    <p><xsl:value-of select="@id" /><xsl:value-of select="@ref" />: <xsl:value-of select="@value" /></p>
  </xsl:template>
  <xsl:template match="r:strobe">
    <p><img src="{@value}" alt="{@ref}" /></p>
  </xsl:template>
  <xsl:template match="r:video">
    <p><a href="{@src}"><xsl:value-of select="@ref" /></a></p>
  </xsl:template>
  <xsl:template match="r:protocol[@missing = 'true']">
    <h2 class="missing"><xsl:value-of select="@ref" /> (<xsl:value-of select="@reason" />)</h2>
  </xsl:template>
  <xsl:template match="r:protocol | p:protocol">
    <h2><xsl:value-of select="@name" /></h2>
    <p><xsl:value-of select="p:description" /></p>
    <table>
      <xsl:for-each select=".//p:*[starts-with(local-name(), 'input-') and local-name() != 'input-group']
          | .//p:dortebex3d | .//p:analog | .//p:picture | .//p:video">
        <tr><th><xsl:value-of select="@name" /></th><td><xsl:value-of select="@value" /></td></tr>
      </xsl:for-each>
    </table>
    <xsl:for-each select=".//p:view[@jpeg != '']">
      <p><img src="{@jpeg}" alt="{@video}" /></p>
    </xsl:for-each>
    <xsl:apply-templates select="r:*" />
  </xsl:template>
  <xsl:template match="r:*">
    <xsl:apply-templates select="*" />
  </xsl:template>
  <xsl:template match="*" />
</xsl:stylesheet>
