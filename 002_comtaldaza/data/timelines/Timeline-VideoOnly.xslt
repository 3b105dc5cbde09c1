<?xml version="1.0" encoding="utf-8"?>
<!-- Timeline: turns a p:dortebex3d (or p:view) element into a DirectShow editing timeline (.xtl)
     with one video track per camera view, each playing the view's video from its start. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:p="http://www.taldaza.com/dortebex/wizard/protocol" exclude-result-prefixes="p">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/">
    <timeline>
      <group type="video">
        <xsl:for-each select="descendant-or-self::p:view[@video != '']">
          <xsl:variable name="path" select="(ancestor-or-self::*[@path != ''])[last()]/@path" />
          <track>
            <clip start="0" mstart="0">
              <xsl:attribute name="src">
                <xsl:if test="$path and not(contains(@video, ':') or starts-with(@video, '/') or starts-with(@video, '\'))">
                  <xsl:value-of select="concat($path, '/')" />
                </xsl:if>
                <xsl:value-of select="@video" />
              </xsl:attribute>
              <xsl:if test="@actualduration != ''">
                <xsl:attribute name="stop"><xsl:value-of select="@actualduration" /></xsl:attribute>
              </xsl:if>
            </clip>
          </track>
        </xsl:for-each>
      </group>
    </timeline>
  </xsl:template>
</xsl:stylesheet>
